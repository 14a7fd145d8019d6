namespace I2.Loc
{
    /// <summary>
    /// Generated from the terms of I2Languages: one property per scripted term.
    /// </summary>
    public static class ScriptLocalization
    {
        public static class MENU
        {
            public static string RenlaniaIsReady
            {
                get { return LocalizationManager.GetTranslation("MENU/RenlaniaIsReady"); }
            }

            public static string GetMoreKittyCola
            {
                get { return LocalizationManager.GetTranslation("MENU/GetMoreKittyCola"); }
            }
        }
    }
}

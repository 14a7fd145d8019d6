/// <summary>
/// The root of each scene while it is loaded; each root sets itself in Awake and clears itself in
/// Unload.
/// </summary>
public class Roots
{
    public LoadingRoot LoadingRoot;
    public MenuRoot MenuRoot;
    public ActionRoot ActionRoot;
}

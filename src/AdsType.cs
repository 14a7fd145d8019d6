/*
 * Lists the ad kinds a show request can ask for, each with a Description label.
 */
using System.ComponentModel;

public enum AdsType
{
    [Description("video")]
    VIDEO,
    [Description("rewardedVideo")]
    REWARDED_VIDEO
}

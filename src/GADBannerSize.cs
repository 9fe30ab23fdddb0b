/*
 * Banner sizes start at 1, so the implicit values run from 1 to 5.
 */
using UnityEngine;



public enum GADBannerSize {
    BANNER = 1,
    SMART_BANNER,
    FULL_BANNER,
    LEADERBOARD,
    MEDIUM_RECTANGLE,
}

/*
 * Sound-effect IDs numbered from 0; Size equals 8, the count of effects before it.
 */
using UnityEngine;

public enum SFXID
{
    SfxCamoPoof = 0,
    SfxUnwrapPoof,
    SfxClickImproper,
    SfxClickProper,
    SfxGoldenClickProper,
    SfxClickMiss,
    SfxConsumeImproper,
    SfxConsumeProper,

    Size
}

// EOF

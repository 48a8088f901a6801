/*
 * Declares four option sets for bloom settings: lens flare style, tweak level, HDR mode and blend
 * mode.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined,
    }

    public enum TweakMode34
    {
        Basic,
        Complex,
    }

    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }

    public enum BloomScreenBlendMode
    {
        /// <summary>
        /// Explicit values fix Screen at 0 and Add at 1, whatever the member order.
        /// </summary>
        Screen = 0,
        Add = 1,
    }
}

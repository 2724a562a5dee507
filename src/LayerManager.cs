/*
 * Builds layer masks from layer numbers: the inclusive mask sets one bit per layer, and the
 * exclusive mask inverts it.
 */
using UnityEngine;

public static class LayerManager
{
    public static LayerMask CreateInclusiveMask(int[] layers)
    {
        int finalMask = 0;

        for (int i = 0; i < layers.Length; i++)
        {
            // The & 31 keeps the shift in 0..31; layers {0, 8} give 1 | 256 = 257, and the
            // exclusive mask ~257 covers every other layer.
            finalMask = finalMask | (1 << (layers[i] & 31));
        }
        return (LayerMask)finalMask;
    }

    public static LayerMask CreateExclusiveMask(int[] layers)
    {
        int finalMask = 0;

        for (int i = 0; i < layers.Length; i++)
        {
            finalMask = finalMask | (1 << (layers[i] & 31));
        }
        return (LayerMask)(~finalMask);
    }
}

/*
 * UI toggle handlers that change EasyTouch picking: auto-select, auto-update of the picked object,
 * and whether layers 8, 9 and 10 are in the 3D pickable mask. Each layer toggle reads the current
 * mask, sets or clears one bit, and writes the mask back.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MultiLayerUI : MonoBehaviour
{
    public void SetAutoSelect(bool value)
    {
        EasyTouch.SetEnableAutoSelect(value);
    }

    public void SetAutoUpdate(bool value)
    {
        EasyTouch.SetAutoUpdatePickedObject(value);
    }

    public void Layer1(bool value)
    {
        LayerMask layer = EasyTouch.Get3DPickableLayer();

        if (value)
        {
            layer = layer | (1 << 8);     
        }
        else
        {
            // Inverting, setting the bit and inverting again clears only that bit (the same as
            // layer & ~bit), and leaves the other layers unchanged.
            layer = ~layer;
            layer = ~(layer | (1 << 8));
        }

        EasyTouch.Set3DPickableLayer(layer);
    }

    public void Layer2(bool value)
    {
        LayerMask layer = EasyTouch.Get3DPickableLayer();

        if (value)
        {
            layer = layer | (1 << 9);
        }
        else
        {
            layer = ~layer;
            layer = ~(layer | (1 << 9));
        }

        EasyTouch.Set3DPickableLayer(layer);
    }

    public void Layer3(bool value)
    {
        LayerMask layer = EasyTouch.Get3DPickableLayer();

        if (value)
        {
            layer = layer | (1 << 10);
        }
        else
        {
            layer = ~layer;
            layer = ~(layer | (1 << 10));
        }

        EasyTouch.Set3DPickableLayer(layer);
    }
}

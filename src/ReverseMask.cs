/*
 * Picks the material for an image clipped by the Unity Mask stack: the stencil depth is cached
 * until flagged stale, then a stencil-equal material is built unless this object has its own
 * active Mask.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class ReverseMask : Image
{
    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        var toUse = baseMaterial;
        if (m_ShouldRecalculateStencil)
        {
            var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
            m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        Mask mask = GetComponent<Mask>();
        if (m_StencilValue > 0)
        {
            // With an active Mask on the same object, the base material is passed on unchanged and
            // stencil handling is left to that Mask.
            if ( mask == null || !mask.IsActive())
            {
                // Depth 1 gives reference and read mask 1, so only pixels already inside the
                // enclosing mask are drawn.
                var maskMat = StencilMaterial.Add(toUse, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.Equal, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                StencilMaterial.Remove(m_MaskMaterial);
                m_MaskMaterial = maskMat;
                toUse = m_MaskMaterial;
            }
        }
        
        return toUse;
    }
}

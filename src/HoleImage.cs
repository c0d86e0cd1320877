/*
 * Chooses the material for an image that other UI can cut holes through: the stencil depth is
 * worked out once and cached until Unity flags it stale, then the image either gets a
 * stencil-testing material or keeps its base material. Depth comes from the static
 * GetStencilDepth, which counts ancestors carrying an enabled Hole instead of a Mask.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;


/// <summary>
/// 镂空图片
/// </summary>
public class HoleImage : Image
{


    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        var toUse = baseMaterial;
       
        
        if (m_ShouldRecalculateStencil)
        {
            var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
            // Images that are not maskable get depth 0, and then the base material is returned
            // untouched.
            m_StencilValue = maskable ? GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        Hole hole = GetComponent<Hole>();

        if (m_StencilValue > 0)
        {
            // An active Hole on this same object leaves the base material as is, so the image is
            // not clipped by its own stencil.
            if (hole == null || !hole.IsActive())
            {
                // Depth 2 gives reference and read mask (1 << 2) - 1 = 3, so pixels draw only
                // where the stencil equals 3; the write mask 0 leaves the buffer unchanged.
                var maskMat = StencilMaterial.Add(toUse, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.Equal, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                // The previous shared material is released before being replaced, so the
                // StencilMaterial reference count does not keep growing across rebuilds.
                StencilMaterial.Remove(m_MaskMaterial);
                m_MaskMaterial = maskMat;
                toUse = m_MaskMaterial;
            }
        }
        return toUse;
    }


    /// <summary>
    /// Counts each ancestor with at least one Hole whose MaskEnabled() is true and whose graphic is
    /// active. It counts an ancestor once however many Holes it has, includes stopAfter, and
    /// returns 0 when the transform is stopAfter. With a null stopAfter, the walk runs to the
    /// hierarchy root.
    /// </summary>
    public static int GetStencilDepth(Transform transform, Transform stopAfter)
    {
        int depth = 0;
        
        if (transform == stopAfter)
            return depth;

        Transform t = transform.parent;


        var components = new System.Collections.Generic.List<Hole>();

 
        while (t != null)
        {
            t.GetComponents(components);

            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] != null && components[i].MaskEnabled() && components[i].graphic.IsActive())
                {
                    depth++;
                    break;
                }
            }

         
            if (t == stopAfter)
                break;

            t = t.parent;
        }
        return depth;
    }
}

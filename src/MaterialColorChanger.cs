/*
 * Sets and reads color and texture properties on a list of mesh renderers through one shared
 * MaterialPropertyBlock, so the values override the shared material without editing it. The block
 * is created on first use. Each setter changes the block and then pushes it to every renderer, so
 * all renderers carry the same overrides. Getters read the block first and fall back to the first
 * renderer's shared material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Effects
{
 public class MaterialColorChanger : MonoBehaviour
 {
     private const string ColorPropertyName = "_Color";
     private const string TexturePropertyName = "_MainTex";
     private const string OcclusionPropertyName = "_OcclusionMap";
     [SerializeField] private List<MeshRenderer> _meshRenderers;
     private MaterialPropertyBlock _materialPropertyBlock;

     private MaterialPropertyBlock MaterialPropertyBlock
     {
         get
         {
             if (_materialPropertyBlock == null)
             {
                 _materialPropertyBlock = new MaterialPropertyBlock();
                 // Reads each renderer's existing overrides into the block in list order, so the
                 // block starts from what the renderers already carry instead of empty.
                 _meshRenderers.ForEach(mr => mr.GetPropertyBlock(_materialPropertyBlock));
             }

             return _materialPropertyBlock;
         }
     }

     public void SetColor(string propertyName, Color color)
     {
         MaterialPropertyBlock.SetColor(propertyName, color);
         _meshRenderers.ForEach(mr => mr.SetPropertyBlock(MaterialPropertyBlock));
     }

     public void SetTexture(string propertyName, Texture texture)
     {
         MaterialPropertyBlock.SetTexture(propertyName, texture);
         _meshRenderers.ForEach(mr => mr.SetPropertyBlock(MaterialPropertyBlock));
     }

     public Color GetColor(string propertyName)
     {
         var color = MaterialPropertyBlock.GetColor(propertyName);
         // An unset property reads as default, which is transparent black. An explicitly set
         // transparent black also falls back here. The fallback needs at least one renderer in the
         // list.
         if (color == default)
             color = _meshRenderers[0].sharedMaterial.GetColor(propertyName);
         return color;
     }

     public Texture GetTexture(string propertyName)
     {
         var texture = MaterialPropertyBlock.GetTexture(propertyName);
         // A null texture means unset, so the first renderer's material supplies the value.
         if (texture == null)
             texture = _meshRenderers[0].sharedMaterial.GetTexture(propertyName);
         return texture;
     }

     public void SetMainColor(Color color)
     {
         SetColor(ColorPropertyName, color);
     }

     public void SetMainTexture(Texture texture)
     {
         SetTexture(TexturePropertyName, texture);
     }

     public void SetOcclusionTexture(Texture texture)
     {
         SetTexture(OcclusionPropertyName, texture);
     }

     public Color GetMainColor()
     {
         return GetColor(ColorPropertyName);
     }

     public Texture GetMainTexture()
     {
         return GetTexture(TexturePropertyName);
     }

     public Texture GetOcclusionTexture()
     {
         return GetTexture(OcclusionPropertyName);
     }
 }
}

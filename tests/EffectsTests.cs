/*
 * xUnit tests for the color and emission components. Each test runs on a fresh class instance
 * whose constructor injects two renderers into the changer, and the changer into the light,
 * through their private fields. Written values are read back from each renderer's property block.
 * Reads made before any write are checked against the first renderer's shared material, the only
 * one that is set.
 */
using System.Collections.Generic;
using System.Reflection;
using Effects;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    private readonly MeshRenderer[] _renderers = { new MeshRenderer(), new MeshRenderer() };
    private readonly MaterialColorChanger _changer = new MaterialColorChanger();
    private readonly ColorEmissionChanger _light = new ColorEmissionChanger();

    public EffectsTests() // Unity's part, as a scene does
    {
        // Only renderer 0 gets a shared material, and renderer 1 keeps null.
        _renderers[0].sharedMaterial = new Material();
        Fill(_changer, "_meshRenderers", new List<MeshRenderer>(_renderers));
        Fill(_light, "_materialColorChanger", _changer);
    }

    /// <summary>
    /// GetField returns null for a wrong name or for a field that is not a private instance field,
    /// and SetValue then throws NullReferenceException, so the test fails while it is being
    /// constructed.
    /// </summary>
    private static void Fill(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);

    private static MaterialPropertyBlock Block(MeshRenderer renderer)
    {
        var block = new MaterialPropertyBlock();
        // GetPropertyBlock copies the renderer's current values into the caller's block, so the
        // assertions work on a snapshot and not on the renderer's own block.
        renderer.GetPropertyBlock(block);
        return block;
    }

    private void AssertColor(Color expected, string name)
    {
        foreach (var renderer in _renderers)
            Assert.Equal(expected, Block(renderer).GetColor(name));
    }

    [Fact]
    public void MainColorReachesEveryRendererAndReadsBackElseSharedMaterial()
    {
        _renderers[0].sharedMaterial.SetColor("_Color", Color.black);
        Assert.Equal(Color.black, _changer.GetMainColor());
        _changer.SetMainColor(Color.white);
        AssertColor(Color.white, "_Color");
        Assert.Equal(Color.white, _changer.GetMainColor());
    }

    [Fact]
    public void TexturesReachEveryRendererAndReadBackElseSharedMaterial()
    {
        Texture shared = new Texture(), main = new Texture(), occlusion = new Texture();
        _renderers[0].sharedMaterial.SetTexture("_MainTex", shared);
        Assert.Same(shared, _changer.GetMainTexture());
        _changer.SetMainTexture(main);
        _changer.SetOcclusionTexture(occlusion);
        Assert.Same(main, _changer.GetMainTexture());
        Assert.Same(occlusion, _changer.GetOcclusionTexture());
        foreach (var renderer in _renderers)
        {
            Assert.Same(main, Block(renderer).GetTexture("_MainTex"));
            Assert.Same(occlusion, Block(renderer).GetTexture("_OcclusionMap"));
        }
    }

    [Fact]
    public void LightWritesWhiteThenBlackEmission()
    {
        // Emission starts white, so the first TurnOffLight is checked to write black even though
        // the light was never turned on.
        _renderers[0].sharedMaterial.SetColor("_EmissionColor", Color.white); // glows at start
        _light.TurnOffLight();
        AssertColor(Color.black, "_EmissionColor");
        _light.TurnOnLight();
        Assert.True(_light.IsLightOn());
        AssertColor(Color.white, "_EmissionColor");
        _light.TurnOffLight();
        Assert.False(_light.IsLightOn());
        AssertColor(Color.black, "_EmissionColor");
    }

    [Fact]
    public void BlockIsSeededFromTheRenderersExistingBlock()
    {
        var existing = new MaterialPropertyBlock();
        existing.SetColor("_Tint", Color.black);
        _renderers[1].SetPropertyBlock(existing);
        _changer.SetMainColor(Color.white);
        AssertColor(Color.black, "_Tint");
    }

    [Fact]
    public void LightWritesNothingWhenAlreadyInThatState()
    {
        foreach (var turn in new System.Action[] { _light.TurnOffLight, _light.TurnOnLight })
        {
            turn();
            // Emptying the block between the two calls makes any write by the second call visible.
            // A missing color reads as default (0, 0, 0, 0), which differs from black (0, 0, 0, 1)
            // and from white.
            _renderers[0].SetPropertyBlock(new MaterialPropertyBlock());
            turn();
            Assert.Equal(default, Block(_renderers[0]).GetColor("_EmissionColor"));
        }
    }
}

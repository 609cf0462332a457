using System.Collections.Generic;
using System.Reflection;
using Effects;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    private static readonly Color Red = new Color(1, 0, 0, 1);
    private readonly Texture _texture = new Texture();
    private readonly MeshRenderer[] _renderers = { new MeshRenderer(), new MeshRenderer() };
    private readonly MaterialColorChanger _changer = new MaterialColorChanger();
    private readonly ColorEmissionChanger _light = new ColorEmissionChanger();

    public EffectsTests() // Unity's part: the scene fills the [SerializeField] fields.
    {
        _renderers[0].sharedMaterial = new Material();
        Fill(_changer, "_meshRenderers", new List<MeshRenderer>(_renderers));
        Fill(_light, "_materialColorChanger", _changer);
    }

    private static void Fill(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);

    private MaterialPropertyBlock Block(int index)
    {
        var block = new MaterialPropertyBlock();
        _renderers[index].GetPropertyBlock(block);
        return block;
    }

    private void AssertColor(Color expected, string name)
    {
        Assert.Equal(expected, Block(0).GetColor(name));
        Assert.Equal(expected, Block(1).GetColor(name));
    }

    [Fact]
    public void SetMainColorReachesEveryRenderer()
    {
        _changer.SetMainColor(Red);
        AssertColor(Red, "_Color");
    }

    [Fact]
    public void SetTexturesReachEveryRenderer()
    {
        _changer.SetMainTexture(_texture);
        _changer.SetOcclusionTexture(_texture);
        for (var i = 0; i < 2; i++)
        {
            Assert.Same(_texture, Block(i).GetTexture("_MainTex"));
            Assert.Same(_texture, Block(i).GetTexture("_OcclusionMap"));
        }
    }

    [Fact]
    public void GetMainColorReturnsOverrideElseSharedMaterial()
    {
        _renderers[0].sharedMaterial.SetColor("_Color", Red);
        Assert.Equal(Red, _changer.GetMainColor());
        _changer.SetMainColor(Color.white);
        Assert.Equal(Color.white, _changer.GetMainColor());
    }

    [Fact]
    public void GetTexturesReturnOverrideElseSharedMaterial()
    {
        _renderers[0].sharedMaterial.SetTexture("_MainTex", _texture);
        Assert.Same(_texture, _changer.GetMainTexture());
        _changer.SetOcclusionTexture(_texture);
        Assert.Same(_texture, _changer.GetOcclusionTexture());
    }

    [Fact]
    public void LightWritesWhiteThenBlackEmission()
    {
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
        existing.SetColor("_Tint", Red);
        _renderers[1].SetPropertyBlock(existing);
        _changer.SetMainColor(Color.white);
        AssertColor(Red, "_Tint");
    }

    [Fact]
    public void LightWritesNothingWhenAlreadyInThatState()
    {
        _light.TurnOffLight();
        AssertColor(default, "_EmissionColor");
        _light.TurnOnLight();
        _renderers[0].SetPropertyBlock(new MaterialPropertyBlock());
        _light.TurnOnLight();
        Assert.Equal(default, Block(0).GetColor("_EmissionColor"));
    }
}

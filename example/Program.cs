/*
 * Wires two renderers with their own materials into a MaterialColorChanger, and that changer into
 * a ColorEmissionChanger, by setting private fields through reflection as a Unity scene would. It
 * then calls the color, texture and light methods and prints what reads back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Effects;
using UnityEngine;

// Unity's part: two renderers with their own materials, and the [SerializeField] fields filled.
var renderers = new List<MeshRenderer>();
// Red 1 then 0 gives the first material the color (1, 0, 0, 1) and the second (0, 0, 1, 1).
foreach (var red in new[] { 1, 0 })
{
    var material = new Material();
    material.SetColor("_Color", new Color(red, 0, 1 - red, 1));
    material.SetTexture("_MainTex", new Texture());
    renderers.Add(new MeshRenderer { sharedMaterial = material });
}
var changer = new MaterialColorChanger();
var light = new ColorEmissionChanger();
Fill(changer, "_meshRenderers", renderers);
Fill(light, "_materialColorChanger", changer);

Console.WriteLine("GetColor(_Color), from the material: " + Show(changer.GetColor("_Color")));
changer.SetMainColor(Color.white);
Console.WriteLine("GetMainColor after SetMainColor(white): " + Show(changer.GetMainColor()));
var texture = new Texture();
changer.SetMainTexture(texture);
changer.SetOcclusionTexture(texture);
Console.WriteLine($"Get{{Main,Occlusion}}Texture: {changer.GetMainTexture() == texture}, {changer.GetOcclusionTexture() == texture}");
light.TurnOnLight();
Console.WriteLine($"TurnOnLight: IsLightOn {light.IsLightOn()}, emission {Emission()}");
light.TurnOffLight();
Console.WriteLine($"TurnOffLight: IsLightOn {light.IsLightOn()}, emission {Emission()}");

string Show(Color c) => $"({c.r}, {c.g}, {c.b}, {c.a})";

// Reads the emission through the changer, so it shows what the light wrote to the renderers they
// share.
string Emission() => Show(changer.GetColor("_EmissionColor"));

static void Fill(object component, string field, object value) =>
    component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);

/*
 * Switches a glow on and off by writing white or black to the emission color through the assigned
 * MaterialColorChanger, which applies it to its renderers. The last written state is kept, so
 * asking again for the state already in place makes no write.
 */
using UnityEngine;

namespace Effects
{
    [DisallowMultipleComponent]
    public class ColorEmissionChanger : MonoBehaviour
    {
        private static readonly Color ColorLightOn = Color.white;
        private static readonly Color ColorLightOff = Color.black;

        private const string ColorEmissionPropertyName = "_EmissionColor";
        [SerializeField] private MaterialColorChanger _materialColorChanger;
        /// <summary>
        /// Null until the first toggle, and IsLightOn reports null as off.
        /// </summary>
        private bool? _isLightOn;

        public bool IsLightOn()
        {
            return _isLightOn == true;
        }

        public void TurnOnLight()
        {
            // Starts unknown, so the first call always writes, whatever the material shows.
            if (_isLightOn == true)
                return;
            _materialColorChanger.SetColor(ColorEmissionPropertyName, ColorLightOn);
            _isLightOn = true;
        }

        public void TurnOffLight()
        {
            if (_isLightOn == false)
                return;
            _materialColorChanger.SetColor(ColorEmissionPropertyName, ColorLightOff);
            _isLightOn = false;
        }
    }
}

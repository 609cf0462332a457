using UnityEngine;

namespace Effects
{
    /// <summary>
    /// Tracks light state locally instead of reading the emission back, so the on/off checks skip
    /// redundant property block writes.
    /// </summary>
    [DisallowMultipleComponent]
    public class ColorEmissionChanger : MonoBehaviour
    {
        private static readonly Color ColorLightOn = Color.white;
        private static readonly Color ColorLightOff = Color.black;

        private const string ColorEmissionPropertyName = "_EmissionColor";
        [SerializeField] private MaterialColorChanger _materialColorChanger;
        private bool _isLightOn;

        public bool IsLightOn()
        {
            return _isLightOn;
        }

        public void TurnOnLight()
        {
            // Starts off, so the first TurnOnLight always writes white emission even if the
            // material already glows.
            if (_isLightOn)
                return;
            _materialColorChanger.SetColor(ColorEmissionPropertyName, ColorLightOn);
            _isLightOn = true;
        }

        public void TurnOffLight()
        {
            if (!_isLightOn)
                return;
            _materialColorChanger.SetColor(ColorEmissionPropertyName, ColorLightOff);
            _isLightOn = false;
        }
    }
}

// Stand-in for Smart Lighting 2D (namespace FunkyCode): the lighting manager as a state holder.
using UnityEngine;

namespace FunkyCode
{
    public class LightingManager2D : MonoBehaviour
    {
        public Color ambientLight = Color.black;
        public bool hideLightsInEditorMode;
        public void SetAmbientLight(Color color) => ambientLight = color;
    }
}

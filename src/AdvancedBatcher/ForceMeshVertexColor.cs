/*
 * Sets every mesh vertex to one color at Start, chosen once from the renderer's material or a
 * fixed fallback.
 */
using UnityEngine;

namespace AdvancedBatcher {
    public class ForceMeshVertexColor : MonoBehaviour {
        bool colorFound = false;
        Color color;
        public bool useMaterialColor = true;
        public Color ForcedColor = Color.white;
        /// <summary>
        /// Resolves the color lazily, so it can be read before Start.
        /// </summary>
        public Color Color {
            get {
                if (!colorFound) {
                    FindColor();
                }
                return color;
            }
        }
        void Start() {
            if (!colorFound) {
                FindColor();
            }

            MeshFilter mf = GetComponent<MeshFilter>();

            Mesh mesh = mf.mesh;
            Color[] colors = mesh.colors;
            // A mesh without colors or with a mismatched count gets a new array of vertexCount
            // entries.
            if (colors.Length != mesh.vertexCount)
                colors = new Color[mesh.vertexCount];

            for (int i = 0; i < colors.Length; i++)
                colors[i] = color;

            mesh.colors = colors;

        }
        void FindColor() {
            if (useMaterialColor && GetComponent<Renderer>() != null && GetComponent<Renderer>().material != null) {
                color = GetComponent<Renderer>().material.color;
            } else {
                color = ForcedColor;
            }
            // Caches the choice, so later changes to useMaterialColor or ForcedColor are ignored.
            colorFound = true;
        }
    }
}

// Stand-in for the Anima2D asset's sprite meshes: the two types the game sets, state only.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMesh : Object { }

    public class SpriteMeshInstance : MonoBehaviour
    {
        public SpriteMesh spriteMesh;
    }
}

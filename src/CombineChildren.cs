/*
 * At Start, merges the meshes of this object and its children into one new child object per
 * material name. The names of every MeshRenderer's materials become the group keys. Each
 * MeshFilter whose renderer has exactly one material adds its mesh to that group, placed relative
 * to this object, and has its renderer destroyed. OnRequestToDisableMeshRenderer turns off the
 * given renderer when the given name is one of three fixed names.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{

    void Start()
    {
        // Multiplying this by each child's localToWorld gives the child's placement in this
        // object's space. That is why the combined objects below sit at an identity local
        // transform and still land where the originals were.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        Dictionary<string, List<CombineInstance>> combines = new Dictionary<string, List<CombineInstance>>();
        Dictionary<string, Material> materials = new Dictionary<string, Material>();

        MeshRenderer[] allMeshRenderers = GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer mesh in allMeshRenderers)
        {
            foreach (Material mat in mesh.sharedMaterials)
            {
                // Groups are keyed by name, so two different materials with the same name fall
                // into one group, and the first one met is the material that gets rendered.
                if (mat != null && !combines.ContainsKey(mat.name))
                {
                    combines.Add(mat.name, new List<CombineInstance>());
                    materials.Add(mat.name, mat);
                }
            }
        }

        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter filter in filters)
        {
            if (filter.sharedMesh == null) continue;
            Renderer curRenderer = filter.GetComponent<Renderer>();
            if (curRenderer.sharedMaterial == null) continue;
            // Renderers with more than one material are skipped and keep drawing on their own.
            if (curRenderer.sharedMaterials.Length > 1) continue;
            CombineInstance ci = new CombineInstance
            {
                mesh = filter.sharedMesh,
                transform = myTransform * filter.transform.localToWorldMatrix
            };
            combines[curRenderer.sharedMaterial.name].Add(ci);
            Destroy(curRenderer);
        }

        foreach (Material m in materials.Values)
        {
            GameObject go = new GameObject("Combined mesh");
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            MeshFilter filter = go.AddComponent<MeshFilter>();
            filter.mesh.CombineMeshes(combines[m.name].ToArray());
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            renderer.material = m;
        }
    }

    void OnRequestToDisableMeshRenderer(string mName, MeshRenderer mRenderer)
    {
        switch (mName)
        {
            case "lambert3":
            case "lambert1":
                mRenderer.enabled = false;
                break;
            case "Gray_Mat":
                mRenderer.enabled = false;
                break;

        }
    }

}

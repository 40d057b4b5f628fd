/*
 * Replaces the MeshRenderer's shared materials with a configured array each time the
 * SkeletonPartsRenderer reports updated mesh and materials. This happens in edit mode as well as
 * play mode. Awake caches both components before OnEnable subscribes, and OnDisable unsubscribes.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Spine.Unity;

[ExecuteAlways]
[RequireComponent(typeof(SkeletonPartsRenderer))]
public class PartsRendererCustomMaterials : MonoBehaviour
{
    [SerializeField] public Material[] customMaterials;
    public SkeletonPartsRenderer partsRenderer;
    public MeshRenderer meshRenderer;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        partsRenderer = GetComponent<SkeletonPartsRenderer>();
        meshRenderer = GetComponent<MeshRenderer>();
    }

    #region Constructor
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        partsRenderer.OnMeshAndMaterialsUpdated += SetCustomMaterials;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        partsRenderer.OnMeshAndMaterialsUpdated -= SetCustomMaterials;
    }
    #endregion

    // NOTE: 커스텀 메테리얼을 해제해야하지만 이슈로 인해 커스텀 메테리얼을 해제하지 않았습니다.

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCustomMaterials(SkeletonPartsRenderer partsRenderer)
    {
        // With no custom materials, whatever the parts renderer assigned is left in place.
        if (customMaterials == null || customMaterials.Length == 0)
            return;
        meshRenderer.sharedMaterials = customMaterials;
    }
}

/*
 * Caches Spine skeleton data assets by resource name and assigns them to SkeletonAnimation
 * components, loading each from an asset bundle on first use. SetDataAsset starts a coroutine that
 * waits while another load is in progress. It then either reuses the cached asset, or asks
 * AssetBundleManager for the bundle and fills the cache in the callback. Unload releases each
 * cached asset's texture and empties the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class SpineResourcePool : MonoBehaviour
{
    public delegate void OnEnd();

    /// <summary>
    /// True from a bundle request until its callback, so loads run one at a time and a waiting
    /// request for the same name finds the cached entry instead of adding a duplicate key, which
    /// Dictionary.Add would reject.
    /// </summary>
    bool m_Busy = false;

    private Dictionary<string, SkeletonDataAsset> DataMap = new Dictionary<string, SkeletonDataAsset>();

    public void Initialize()
    {
        DataMap.Clear();
    }

    public void SetDataAsset(SkeletonAnimation arg_Animation, string arg_AssetBundleName, string arg_ResourceName, OnEnd arg_Del)
    {
        StartCoroutine(LoadDataAsset(arg_Animation, arg_AssetBundleName, arg_ResourceName, arg_Del));
    }

    public void Unload()
    {
        // Releases only the main texture of the first material of the first atlas for each cached
        // asset.
        foreach (KeyValuePair<string, SkeletonDataAsset> item in DataMap)
            Resources.UnloadAsset(item.Value.atlasAssets[0].materials[0].mainTexture);

        DataMap.Clear();
    }

    private IEnumerator LoadDataAsset(SkeletonAnimation arg_Animation, string arg_AssetBundleName, string arg_ResourceName, OnEnd arg_Del, bool arg_Temp = false)
    {
        while (m_Busy)
            yield return null;

        if (DataMap.ContainsKey(arg_ResourceName))
        {
            arg_Animation.skeletonDataAsset = DataMap[arg_ResourceName];
            arg_Animation.AnimationName = null;
            arg_Animation.Initialize(true);

            if (arg_Del != null)
                arg_Del();            
        }
        else
        {
            m_Busy = true;
            
            ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(arg_AssetBundleName, (arg_AssetBundle, arg_Params) =>
            {
                m_Busy = false;

                // Spine Animation 관련 Asset 로드.
                var dataAsset = (SkeletonDataAsset)arg_AssetBundle.LoadAsset(arg_ResourceName);
                DataMap.Add(arg_ResourceName, dataAsset);

                arg_Animation.skeletonDataAsset = dataAsset;
                arg_Animation.AnimationName = null;
                arg_Animation.Initialize(true);

                // Unload(false) frees the bundle but keeps the assets already loaded from it.
                arg_AssetBundle.Unload(false);

                if (arg_Del != null)
                    arg_Del();                
            }, null);
        }
    }
}

/*
 * Keeps asset bundles mounted under a name and loads prefabs and text assets from them. When no
 * mounted bundle has the asset, it falls back to Resources. A bundle is looked up by the last path
 * segment, so it must be mounted under that segment's name before LoadEx or LoadSetting can find
 * assets in it. LoadObject returns an instantiated copy, while LoadObjectForAtlas returns the
 * loaded asset itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataLoadManager : MonoBehaviour {
    public SortedList<string, AssetBundle> m_AssetBundles = new SortedList<string, AssetBundle>();
	
	void Start () {
	
	}

    public void MountAdd(string name, AssetBundle ab)
    {
        // SortedList.Add throws on a duplicate key, so each name can be mounted only once until
        // UnmountAll clears the list.
        m_AssetBundles.Add(name, ab);
    }

    public void UnmountAll()
    {
        foreach (var ab in m_AssetBundles.Values)
            ab.Unload(true);
        m_AssetBundles.Clear();
    }

	public GameObject LoadEx (string dataPath, string dataName, bool bMutiPack, bool bIsInstantiate = false)
	{
        GameObject objlres = null;
        string filename = dataPath + "/" + dataName;
        // Single-pack mode repeats the name as a subfolder: path "UI" and name "Bag" load
        // "UI/Bag/Bag", while multi-pack loads "UI/Bag". In both cases the bundle key is the text
        // after the last slash, here "Bag".
        if (bMutiPack == false)
        {
            filename = dataPath + "/" + dataName + "/" + dataName;
        }


        if (objlres == null)
        {
            AssetBundle ab;
            int pos = filename.LastIndexOf('/');
            if (m_AssetBundles.TryGetValue(pos < 0 ? filename : filename.Substring(pos + 1), out ab))
            {
                if (ab.Contains(filename + ".prefab"))
                    objlres = ab.Load(filename + ".prefab", typeof(GameObject)) as GameObject;
            }
            if (objlres != null)
            {
                UIAtlas atlas = objlres.GetComponent<UIAtlas>();
                if (atlas != null && atlas.spriteMaterial != null)
                {
                    // Looks the atlas material's shader up again by name through Shader.Find and
                    // assigns what it returns.
                    atlas.spriteMaterial.shader = Shader.Find(atlas.spriteMaterial.shader.name);
                }
            }
        }

        if (objlres == null)
        {
            try
            {
                // This is the fallback when no mounted bundle holds the prefab. Resources paths
                // carry no extension, so the plain filename is used.
                objlres = (GameObject)Resources.Load(filename, typeof(GameObject));
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            };
        }

        if (objlres == null)
        {
            Debug.Log("DataLoadManager LoadEx :" + filename.ToString());
        }

        if (bIsInstantiate && objlres != null)
        {
            // Instantiation happens only when an asset was found, and the caller then gets a scene
            // copy instead of the loaded asset.
            objlres = (GameObject)Object.Instantiate(objlres);
        }

        return objlres;
	}

    public GameObject LoadObject(string pName, string pPath)
    {
        // Strips one trailing slash, so "OOMGUI/MainScreenEx/" becomes "OOMGUI/MainScreenEx". An
        // empty path would make Substring throw here.
        if (pPath.Substring(pPath.Length - 1, 1) == "/")
        {
            pPath = pPath.Substring(0, pPath.Length - 1);
        }

        GameObject Go = LoadEx(pPath, pName, true, true);

        return Go;
    }
    public GameObject LoadObjectForAtlas(string pName, string pPath, bool bMutiPack = false) {
        if (pPath.Substring(pPath.Length - 1, 1) == "/") {
            pPath = pPath.Substring(0, pPath.Length - 1);
        }
        GameObject Go = LoadEx(pPath, pName, bMutiPack, false);
		
        return Go;
    }

    public TextAsset LoadSetting(string pName, string pPath)
    {
        TextAsset texObj = null;
        string filename = pPath + "/" + pName;

        AssetBundle ab;
        // Here the key comes from the last segment of the path, not the name: path "Data/Setting"
        // looks up bundle "Setting". The asset is then matched by name among all objects the
        // bundle loads.
        int pos = pPath.LastIndexOf('/');
        if (m_AssetBundles.TryGetValue(pos < 0 ? pPath : pPath.Substring(pos + 1), out ab))
        {
            foreach (var obj in ab.LoadAll())
                if (obj is TextAsset && obj.name == pName)
                {
                    texObj = obj as TextAsset;
                    break;
                }
        }

        if (texObj == null)
        {
            try
            {
                texObj = (TextAsset)Resources.Load(filename, typeof(TextAsset));
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            };
        }
        return texObj;
    }

}

/*
 * Downloads in-game promotion images, caches them as PNG files with their URLs in PlayerPrefs, and
 * shows them one at a time in a RawImage. One instance persists across scenes and re-runs the
 * fetch coroutine on start and on each level load. The fetch writes the slot files, the yoyoCount
 * key and the per-slot URL keys. showYoYo reads those files in round-robin order and keeps its
 * position in PlayerPrefs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.IO;

public class RALVENIXYoYocaching : MonoBehaviour
{
    public static RALVENIXYoYocaching yoyo;

    public RawImage yoyoImage;
    Dictionary<int, byte[]> savedYoYos = new Dictionary<int, byte[]>();
    public static bool yoyoLoaded = false;
    public static string yoyoClickURL;

    void Awake()
    {
        // The first instance survives scene loads and becomes the static reference, and any later
        // copy is destroyed.
        if (yoyo == null)
        {
            DontDestroyOnLoad(gameObject);
            yoyo = this;
        }
        else if (yoyo != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine("FatchDynamicyoyo");
    }
    void OnLevelWasLoaded()
    {
        CheckForYoYo();
    }
    public void CheckForYoYo()
    {
        StartCoroutine("FatchDynamicyoyo");
    }
    IEnumerator FatchDynamicyoyo()
    {
        while (!Caching.ready)
        {
            yield return 0;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield break;
        }
        int i;

        WWW www = new WWW(RALVENIXGameConstants.dynamicDataLink);
        yield return www;
        if (www.error == null)
        {
            Hashtable jsonData = MiniJSON.jsonDecode(www.text) as Hashtable;
            Hashtable jsonResult = jsonData != null ? jsonData["result"] as Hashtable : null;
            if (jsonResult != null)
            {
                Hashtable jsonOutput = jsonResult["ingame_multi_promo"] as Hashtable;
                if (jsonOutput != null)
                {
                    for (i = 0; i < jsonOutput.Count; i++)
                    {
                        // Promo keys are read as "1" to "N", so slot i uses key i+1. A missing key
                        // yields null and takes the else branch.
                        Hashtable promo = jsonOutput[(i + 1).ToString()] as Hashtable;

                        // A slot is downloaded only when its image URL differs from the one saved
                        // for that slot, so unchanged promos are not fetched again.
                        if (promo != null && PlayerPrefs.GetString("yoyo_image_url" + i) != promo["image_url"].ToString())
                        {
                            WWW imageWWW = new WWW(promo["image_url"].ToString());
                            yield return imageWWW;
                            WWW clickWWW = new WWW(promo["click_url"].ToString());
                            yield return clickWWW;
                            if (string.IsNullOrEmpty(imageWWW.error))
                            {
                                yoyoLoaded = true;
                                PlayerPrefs.SetInt("yoyoCount", jsonOutput.Count);

                                PlayerPrefs.SetString("yoyo_image_url" + i, promo["image_url"].ToString());
                                PlayerPrefs.SetString("yoyo_click_url" + i, promo["click_url"].ToString());

                                // The dictionary is cleared before each add, so it holds only the
                                // latest image, which is then written to yoyoImg_i.yoyo.
                                savedYoYos.Clear();
                                savedYoYos.Add(i, imageWWW.texture.EncodeToPNG());
                                File.WriteAllBytes(Application.persistentDataPath + "/yoyoImg_" + i + ".yoyo", savedYoYos[i]);
                            }
                            else
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            yoyoLoaded = true;
                        }
                    }
                }
            }
        }
    }
    public void showYoYo()
    {
        if (yoyoLoaded)
        {
            int currentYoyoCnt = PlayerPrefs.GetInt("currentyoyocount", 0);

            // Wraps past the last cached slot. For example, with yoyoCount 3 and a stored index of
            // 3, slot 0 is shown and 1 is saved for next time.
            if (currentYoyoCnt > PlayerPrefs.GetInt("yoyoCount", 0) - 1)
            {
                currentYoyoCnt = 0;
            }

            byte[] pngData = File.ReadAllBytes(Application.persistentDataPath + "/yoyoImg_" + currentYoyoCnt.ToString() + ".yoyo");
            // LoadImage replaces the 1x1 size with the PNG's own dimensions.
            Texture2D tex = new Texture2D(1, 1);
            tex.LoadImage(pngData);
            yoyoImage.texture = tex;

            currentYoyoCnt++;
            PlayerPrefs.SetInt("currentyoyocount", currentYoyoCnt);
        }
    }
}

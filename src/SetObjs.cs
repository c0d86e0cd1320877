/*
 * Places layers - 1 randomly chosen sprites at evenly spaced heights between picY_start and
 * picY_end, each at a random x, under root with a fixed sorting order.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetObjs : MonoBehaviour
{
    [GL_Name("图片宽度")]
    public float picWidth;
    [GL_Name("图片起始高度")]
    public float picY_start;
    [GL_Name("图片终止高度")]
    public float picY_end;
    [GL_Name("层数")]
    public float layers;
    [GL_Name("每层刷新数目")]
    public float objOfLayers;
    [GL_Name("距边界值")]
    public float offset;
    [GL_Name("图片库")]
    public List<Sprite> listRes;
    [GL_Name("父物体")]
    public Transform root;
    [GL_Name("2d层级")]
    public int _2dOrder = 16;

    void Start()
    {
        float totalPicHeight = picY_end - picY_start;
        // Example: start 0, end 10 and layers 5 give a height of 2, so sprites land at y = 2, 4, 6
        // and 8, with none at either end.
        float height = totalPicHeight / layers;

        for (int i = 0; i < layers - 1; i++)
        {
            float y = picY_start + height * (i + 1);
            // The float overload of Random.Range includes both ends, so x lies in [-6, 6].
            float x =Random.Range(-6.0f,6.0f);

            // The int overload excludes the upper bound; with an empty listRes the index is 0 and
            // listRes[sprIndex] throws.
            int sprIndex = Random.Range(0, listRes.Count);
            Sprite spr = Instantiate<Sprite>(listRes[sprIndex]);
            var obj = new GameObject("bg_" + i);
            obj.AddComponent<SpriteRenderer>().sprite = spr;
            // Position is set in world space before SetParent, and SetParent keeps that world
            // position by default.
            obj.transform.position = new Vector3(x, y);
            obj.transform.localScale = Vector3.one;
            obj.transform.SetParent(root);
            obj.GetComponent<SpriteRenderer>().sortingOrder = _2dOrder;



        }


    }







}

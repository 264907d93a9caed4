/*
 * Each frame, turns on a sprite mask and the worldMask object. It then disables the EdgeCollider2D
 * of every object on maskLayers within maskRadius that was collected from worldVisiable. The list
 * of those objects is built once in Start. PageUp and PageDown resize the mask, and maskRadius is
 * overwritten from the mask size every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskController : MonoBehaviour
{
    //空洞的GameObject
    public GameObject worldVisiable;
    public GameObject worldMask;
    public SpriteMask mask;
    private SpriteRenderer maskSp;
    //空洞半径
    public float maskRadius;
    //获取Mask中的Layer
    public LayerMask maskLayers;
    //初始化Mask造成的扰动GameObject
    [HideInInspector]
    public List<GameObject> worldVisiableGameObjectList;
    [HideInInspector]
    public List<GameObject> maskGameObjectList;

    private float maskSize;
    void Start()
    {
        maskSp = mask.GetComponent<SpriteRenderer>();
        worldVisiableGameObjectList = new List<GameObject>();
        maskGameObjectList = new List<GameObject>();
        InitWorldGameObject();
        maskSize = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        MaskOn();
        ChangeMask();
    }
    //初始化世界物体
    private void InitWorldGameObject()
    {
        // Only grandchildren of worldVisiable are collected; its direct children and any deeper
        // levels never enter the list.
        for (int i = 0; i < worldVisiable.transform.childCount; i++)
        {
            GetAllChild(worldVisiable.transform.GetChild(i).gameObject);
        }
    }

    //遍历一级子物体
    private void GetAllChild(GameObject father)
    {
        for(int i = 0; i < father.transform.childCount; i++)
        {
            worldVisiableGameObjectList.Add (father.transform.GetChild(i).gameObject);
        }
    }

    // 空洞开始作用
    private void MaskOn()
    {
        mask.enabled = true;
        maskSp.enabled = true;
        worldMask.gameObject.SetActive(true);
        // Nothing in this class re-enables a collider, so an object stays without its edge
        // collider after it has once been inside the circle.
        Collider2D[] colliders =  Physics2D.OverlapCircleAll(transform.position, maskRadius, maskLayers);
        if (colliders.Length != 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                GameObject thisCol = colliders[i].gameObject;
                // Objects inside the circle are only affected if they are in
                // worldVisiableGameObjectList.
                if (worldVisiableGameObjectList.Contains(thisCol))
                {
                    Debug.Log("开始遍历GameObject");
                    if (thisCol.GetComponent<EdgeCollider2D>() != null)
                    {
                        Debug.Log(thisCol.name);
                        thisCol.GetComponent<EdgeCollider2D>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 改变mask范围的大小
    /// </summary>
    private void ChangeMask()
    {
        if (Input.GetKey(KeyCode.PageUp))
        {
            // Held keys are read every frame, so the size changes by 1 per rendered frame and its
            // rate depends on the frame rate.
            maskSize += 1.0f;
        }
        if (Input.GetKey(KeyCode.PageDown)&& maskSize>0)
        {
            if(maskSize > 0f)
            {
                maskSize -= 1.0f;
            }            
        }
        maskRadius = maskSize;
        // The scale is twice maskSize, so the starting size of 10 gives a scale of 20 while the
        // overlap radius is 10.
        mask.transform.localScale = new Vector3(maskSize * 2, maskSize * 2, 1);
    }

}

/*
 * While m_IfCreate is on, cycles through particle prefabs. Every 5 seconds it destroys the
 * previous batch and spawns Nums[k] copies of prefab k as children, and after the last prefab it
 * spends one interval empty before starting over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ParticleSystemTest_pre : MonoBehaviour {

    public GameObject[] ParticleList;
    /// <summary>
    /// Parallel to ParticleList: Nums[k] is the copy count for ParticleList[k], so it needs at
    /// least as many entries.
    /// </summary>
    public int[] Nums;
    public bool m_IfCreate = false;
    float CreateTime = 5;
    float CreateGo = 0;
    int m_Count = 0;
    List<GameObject> EffList = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_IfCreate)
        {
            CreateGo += Time.deltaTime;
            // Strictly greater, so a batch appears on the first frame after 5 s have passed, and
            // the reset to 0 drops the surplus time.
            if(CreateGo > CreateTime){
                CreateGo = 0;
                if (EffList.Count > 0)
                {
                    foreach (GameObject item in EffList)
                    {
                        Destroy(item.gameObject);
                    }
                    EffList.Clear();
                }
                
                if (m_Count < ParticleList.Length)
                {
                    for (int i = 0; i < Nums[m_Count]; i++)
                    {
                        CreateParticle(m_Count, 0, 0);
                    }
                    m_Count++;
                }
                else {
                    // Reached on the interval after the last prefab, so that interval spawns
                    // nothing.
                    m_Count = 0;
                }
                   
            }
        }

	}
#region 创建
    void CreateParticle(int index, int PosX, int PosY)
    {
        GameObject obj_Effect = UnityEngine.Object.Instantiate(ParticleList[index]) as GameObject;
        obj_Effect.transform.parent = this.transform;
        obj_Effect.transform.localScale = new Vector3(1, 1, 1);
        obj_Effect.transform.localPosition = new Vector3(PosX, PosY, -100);
        EffList.Add(obj_Effect);
    }
#endregion
}

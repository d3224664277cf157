using UnityEngine;
using System.Collections;

public class UnlockedArray : MonoBehaviour {
    /// <summary>
    /// This list is static and shared. Each Awake appends four arrays in the order Heal, Socks,
    /// Vamp, Decoration, and the entries stay between scene loads.
    /// </summary>
    public static  ArrayList ItemsList = new ArrayList();
    public int[] Heal;
    public int[] Socks;
    public int[] Vamp;
    public int[] Decoration;

	// Use this for initialization
	void Awake () {
        ItemsList.Add(Heal);
        ItemsList.Add(Socks);
        ItemsList.Add(Vamp);
        ItemsList.Add(Decoration);
	}
	
	void Start () 
    {
	}

	// Update is called once per frame
	void Update () 
    {
	}
	

}

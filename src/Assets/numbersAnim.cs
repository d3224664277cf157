/*
 * animEnd shows a random sprite from number; the integer Random.Range excludes its upper bound, so
 * every index is valid.
 */
using UnityEngine;

public class numbersAnim : MonoBehaviour {
    public Sprite[] number;
	void Start () {
	}
	
	void Update () {
	}

    void animEnd()
    {
        int index = Random.Range(0, number.Length);
        GetComponent<SpriteRenderer>().sprite = number[index];
    }
}

using UnityEngine;
///<summary>
///功能：成就动态提示
///</summary>
public class Tips_Achieve : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}

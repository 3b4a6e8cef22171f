using UnityEngine;

public class drawgizmos : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos()
	{
			Gizmos.color = Color.yellow;	
			Gizmos.DrawSphere(transform.position, 0.5f);
			// Needs target assigned; draws only in the editor, marking this point and a line to
			// its target.
			Gizmos.DrawLine(transform.position, target.transform.position);
	}
}

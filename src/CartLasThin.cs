/*
 * Extends a thin laser along its facing each frame until it leaves the play area, then destroys
 * it. Moving starts the per-frame coroutine, and IsActive checks the edges from ConstManager.
 */
using UnityEngine;
using System.Collections;

public class CartLasThin : MonoBehaviour {
    public float speed;
    float span = 1.0f;
    float height = 1.0f;
    public bool isActive = true;
	void Start () {
	
	}
    public void Moving() {
        StartCoroutine("UpdateTran");
    }

    IEnumerator UpdateTran() {
        while (isActive)
        {
            transform.localPosition = new Vector3(
                transform.localPosition.x - Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360.0f) * speed * span * Time.deltaTime,
                transform.localPosition.y + Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360.0f) * speed * span * Time.deltaTime,
                transform.localPosition.z
            );
            // Height grows by speed times span divided by height per second, so the beam lengthens
            // as it travels.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + speed * span
                                               * Time.deltaTime / height, transform.localScale.z);
            yield return 0;
            // The edge check runs after the frame yield, and leaving the area destroys the object
            // at once.
            if (!IsActive())
                Destroy(gameObject);
        }
        yield return 0;
    }

    bool IsActive()
    {
        // The sum of world and local position is compared with the edge limits, and isActive is
        // cleared so that the loop ends.
        if (transform.position.y + transform.localPosition.y > ConstManager.edgeMaxY ||
            transform.position.y + transform.localPosition.y < ConstManager.edgeMinY ||
            transform.position.x + transform.localPosition.x < ConstManager.edgeMinX ||
            transform.position.x + transform.localPosition.x > ConstManager.edgeMaxX
        )
        {
            isActive = false;
            return false;
        }
        else
            return true;
    }
	
}

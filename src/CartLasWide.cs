/*
 * Moves and lengthens a wide laser each frame at a fixed speed of 5. Once it leaves the play area
 * it waits, narrows over a few frames and destroys itself. Moving starts the coroutine, and
 * IsActive checks the ConstManager edges and clears isActive.
 */
using UnityEngine;
using System.Collections;

public class CartLasWide : MonoBehaviour {
    float speed = 5.0f;
    float span = 1.0f;
    float shrinkDelay = 0.5f;
    public bool isActive = true;
	void Start () {
	}
    public void Moving() {
        StartCoroutine("UpdateTran");
        
            
    }


    /// <summary>
    /// Moves and grows every frame, then once it leaves the area it waits shrinkDelay seconds before
    /// shrinking its width.
    /// </summary>
    IEnumerator UpdateTran()
    {
        while (isActive)
        {
            transform.localPosition = new Vector3(
                transform.localPosition.x - Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360.0f) * speed * Time.deltaTime,
                transform.localPosition.y + Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360.0f) * speed * Time.deltaTime,
                transform.localPosition.z
            );
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + speed
                                              * Time.deltaTime / span, transform.localScale.z);
            yield return 0;
            if (!IsActive())
            {
                // sizeX falls by the frame time each frame, and the width is multiplied by the
                // current sizeX, so the narrowing compounds. Example: at 0.1 seconds per frame the
                // width becomes about 0.9 and then about 0.72 of its value before the loop stops.
                float sizeX = 1.0f;
                yield return new WaitForSeconds(shrinkDelay);
                while (sizeX > 0.8f)
                {
                    sizeX = sizeX - Time.deltaTime;
                    transform.localScale = new Vector3(transform.localScale.x * sizeX, transform.localScale.y, transform.localScale.z);
                    yield return 0;
                }
                Destroy(gameObject);
            }
        }
    }

    bool IsActive()
    {
        // Uses the same edge test as CartLasThin, on the sum of world and local position.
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

/*
 * Starts, stops and retunes a group of CartEmitters together. StartAttack and StopAttack forward
 * to every emitter and keep isAttack in step. ChangeLevel recomputes speed and interval while the
 * emitters run. HidePartnerLasThin deactivates the carts that hang under the emitters.
 */
using UnityEngine;

public class CartEmitterManager : MonoBehaviour {
    public CartEmitter[] tCartEmitters;
    public bool isAttack;
    
    public void StartAttack(float nor) {

        foreach (CartEmitter ee in tCartEmitters) {
            ee.StartEmit(nor);
        }
        isAttack = true;
    }
    public void StopAttack() {
        foreach (CartEmitter ee in tCartEmitters) {
            ee.StopEmit();
        }
        isAttack = false;


    }

    public void ChangeLevel(float ng) {
        foreach (CartEmitter ee in tCartEmitters) {
            ee.speedRate = ng / 2.0f;
            // The interval uses the same formula and P_ZY/P_GY divisors as StartEmit; running
            // loops pick it up at their next wait.
            ee.timeSpan = 0.8f /(ng * ee.speedRatio);
            if (ee.tCartType == CartType.P_ZY_1 || ee.tCartType == CartType.P_ZY_2 || ee.tCartType == CartType.P_ZY_3)
                ee.timeSpan /= 2f;
            if (ee.tCartType == CartType.P_GY_1 || ee.tCartType == CartType.P_GY_2)
                ee.timeSpan /= 3f;
        }


    }
    public void HidePartnerLasThin() {
        foreach (CartEmitter ee in tCartEmitters)
        {
            // Finds only carts parented under an emitter, such as the lasers, and not those placed
            // in the shared container.
            CartNormal[] cl = ee.GetComponentsInChildren<CartNormal>();
            foreach (CartNormal cn in cl)
            {
                cn.gameObject.SetActive(false);
            }
        }
    }
	


}

/*
 * Disables this component when its 2D trigger touches an object carrying a KillingZone.
 */
using UnityEngine;

public class FireProperties : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collider = " + collision);
        KillingZone fire = collision.gameObject.GetComponent<KillingZone>();
        if(fire != null)
        {
            this.enabled = false;
        }
    }
}

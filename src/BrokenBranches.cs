/*
 * Makes a branch fall after a countdown. Once durationTimeNoGravity drops below zero, the branch
 * jitters in place for shakeLength seconds. Then its Rigidbody2D becomes dynamic with gravity. The
 * countdown pauses while LevelManager.GameIsOver is set.
 */
using System.Collections;
using UnityEngine;

public class BrokenBranches : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isBrancheFallen;
    private Vector3 positionBeforeShake;

    //shake variables
    public float shakeAmount = 0.002f;
    public float shakeLength = 2f;

    public float durationTimeNoGravity;

    void Start()
    {
        isBrancheFallen = false;
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if(LevelManager.GameIsOver)
        {
            return;
        }

        if(durationTimeNoGravity < 0f)
        {
            return;
        }
        // Time.deltaTime inside FixedUpdate returns the fixed step, so a value of 1 with a 0.02
        // step runs out after 50 steps.
        durationTimeNoGravity -= Time.deltaTime;
        if(durationTimeNoGravity<0f && !isBrancheFallen)
        {
            Shake();
            StartCoroutine(MakeBrancheFallCo());
        }

    }

    private void Shake()
    {
        positionBeforeShake = transform.localPosition;
        InvokeRepeating("BeginShake", 0, 0.01f);
        Invoke("StopShake", shakeLength);
    }

    void BeginShake()
    {
        if(shakeAmount > 0f)
        {
            Vector3 branchPosition = transform.localPosition;

            // Each offset lies in [-shakeAmount, shakeAmount]. Offsets add to the current
            // position, so the branch drifts until StopShake restores the saved one.
            float offsetX = Random.value * shakeAmount * 2 - shakeAmount;
            float offsetY = Random.value * shakeAmount * 2 - shakeAmount;
            branchPosition.x += offsetX;
            branchPosition.y += offsetY;

            transform.localPosition = branchPosition;
        }
    }

    void StopShake()
    {
        CancelInvoke("BeginShake");
        // Back to the position held before shaking.
        gameObject.transform.localPosition = positionBeforeShake;
    }


    IEnumerator MakeBrancheFallCo()
    {
        isBrancheFallen = true;
        // Waiting shakeLength makes the fall begin when the shake ends.
        yield return new WaitForSeconds(shakeLength);
        rb.isKinematic = false;
        rb.gravityScale = 1f;
    }
}

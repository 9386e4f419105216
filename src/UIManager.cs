using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public Text countdownText;
	
	// Update is called once per frame
	void Update () {
        // enables or disables and updates the UI counter        
        HandleCountdown();
	}

    /// <summary>
    /// Enables or disables and updates the UI counter
    /// </summary>
    private void HandleCountdown()
    {
        // Shows values from 3 down to 0; Mathf.Round uses banker's rounding, so 0.5 shows as 0 and
        // 2.5 as 2.
        if (LevelManager.instance.Countdown >= 0)
        {
            countdownText.enabled = true;
            countdownText.text = Mathf.Round(LevelManager.instance.Countdown).ToString();
        }
        else
        {
            // Hidden once the killing zone is active.
            countdownText.enabled = false;
        }

    }
}

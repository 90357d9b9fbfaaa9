/*
 * Scales the bar's x by current over max health, clamped to 0–1; a max of zero or less gives an
 * empty bar.
 */
using UnityEngine;

public class HealthbarScript : MonoBehaviour
{
    public float CurrentHealthValue;
    public float MaxHealthValue;
    void Update()
    {
        float FillAmount = 0f;
        if (MaxHealthValue > 0f) {
            FillAmount = Mathf.Clamp01(CurrentHealthValue/MaxHealthValue);
        }
        transform.localScale = new Vector3(FillAmount,transform.localScale.y,transform.localScale.z);
    }
}

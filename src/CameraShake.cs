using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	// How long the object should shake for.
	public float duration;

	// Amplitude of the shake. A larger value shakes the camera harder.
	public float magnitude;

    public static CameraShake instance;

    // The camera's resting place, kept so a shake restarted mid-way still returns to it.
    Vector3 originalCamPos;

	/// <summary>
	/// instance is set in Start, so it stays null until this object's first frame.
	/// </summary>
	void Start()
	{
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        originalCamPos = Camera.main.transform.position;
	}

    private void InitializeValues()
    {
        duration = 0.1f;
        magnitude = 2f;

    }

    public void ShakeCamera()
    {
        // Stopping by name first restarts a shake instead of running two at once.
        StopCoroutine("Shake");
        StartCoroutine("Shake");

    }

    IEnumerator Shake()
    {

        float elapsed = 0.0f;

        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Full strength for the first 75%, then falling linearly to zero, e.g. 87.5% complete
            // gives 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            // Offsets are taken around world x, y zero, not around the starting position, which is
            // restored after the loop.
            Camera.main.transform.position = new Vector3(x, y, originalCamPos.z);

            yield return null;
        }

        Camera.main.transform.position = originalCamPos;

    }

}

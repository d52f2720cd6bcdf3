/*
 * Switches between an enabled and a disabled object to fake blinking: it stays on for a random
 * time, then blinks one to three times before repeating forever.
 */
using UnityEngine;
using System.Collections;

public class NoireBlinking : MonoBehaviour
{
    public GameObject Enabled;
    public GameObject Disabled;

    private void Start()
    {
        StartCoroutine(Blink());
    }

    private IEnumerator Blink()
    {
        while (true)
        {
            Disabled.SetActive(false);
            Enabled.SetActive(true);
            // Float Random.Range includes both ends, so the open-eyes wait is 0.5 to 10 seconds.
            float rand = Random.Range(.5f, 10f);
            yield return new WaitForSeconds(rand);
            // Int Random.Range excludes its maximum, so count is 1, 2 or 3.
            int count = Random.Range(1, 4);

            for (int i = 0; i < count; i++)
            {
                Disabled.SetActive(true);
                Enabled.SetActive(false);
                yield return new WaitForSeconds(.1f);
                Disabled.SetActive(false);
                Enabled.SetActive(true);
                rand = Random.Range(.2f, .8f);
                yield return new WaitForSeconds(rand);
            }
        }
    }
}

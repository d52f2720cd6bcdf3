/*
 * A collectable that is remembered in PlayerPrefs under "CollectableItem_" plus Id: clicking
 * stores 1 and removes it, and Start removes it again in later sessions once that key is 1.
 */
using UnityEngine;

public class DollController : MonoBehaviour, IClickable
{
    public string Id;

    private void Start()
    {
        if (PlayerPrefs.GetInt("CollectableItem_" + Id, 0) == 1)
        {
            Destroy(gameObject);
        }
    }

    public void Click()
    {
        PlayerPrefs.SetInt("CollectableItem_" + Id, 1);
        PlayerPrefs.Save();
        Destroy(gameObject);
    }
}

/*
 * Places the hero HUD at 5% of screen height, x and z zero.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{
    public GameObject m_pHeroHud;

    void Start()
    {
        Debug.Log("Position X" + m_pHeroHud.transform.position);
        // For example, 1080 pixels of height gives 54.
        float position = Screen.height * 0.1f * 0.5f;
        m_pHeroHud.transform.position = new Vector3(0, position, 0);
    }
}

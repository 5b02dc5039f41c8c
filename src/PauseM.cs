using UnityEngine;

public class PauseM : MonoBehaviour
{
    public GameObject pauseM;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the menu. Only its visibility changes; Time.timeScale is not touched.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pauseM.activeSelf)
            {
                pauseM.SetActive(false);
            }
            else
            {
                OpenPauseMenu();
            }
        }
    }

    public void OpenPauseMenu()
    {
        pauseM.SetActive(true);
    }

    public void Resume()
    {
        pauseM.SetActive(false);
    }
}

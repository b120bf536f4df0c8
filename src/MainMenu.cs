/*
 * Menu button handlers: PLAY toggles a flag that Update copies to the play canvas every frame,
 * PlayAdventure loads SampleScene, and QUIT exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public bool PlayMenuAn;
	public Canvas PlayCanvas;

	private void Start()
	{
		
	}

	void Update()
	{
        PlayCanvas.enabled = PlayMenuAn;
	}

	public void PLAY()
    {
        PlayMenuAn = !PlayMenuAn;
    }

	public void QUIT()
	{
		Application.Quit();
	}

	public void PlayAdventure()
	{
        SceneManager.LoadScene("SampleScene");
	}
}

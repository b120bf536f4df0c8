/*
 * Holds the player's health and shows it as current/start text, reloading SampleScene once damage
 * brings health to zero or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LebensController : MonoBehaviour
{
    public int StartLeben;
    private int Leben;
    public Text LebensCounter;

	private void Start()
	{
        Leben = StartLeben;
        LebensCounter.text = Leben.ToString() + "/" + StartLeben.ToString();
    }

    public void Damage(int amount)
    {
        Leben = Leben - amount;
        if(Leben <= 0)
        {
            SceneManager.LoadScene("SampleScene");
        }
        // With StartLeben 100 and a hit of 30, the counter reads 70/100.
        LebensCounter.text = Leben.ToString() + "/" + StartLeben.ToString();
    }
}

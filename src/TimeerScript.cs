using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fuel. Once started it runs down with game time and its bar shows what is left. Running low
/// stops play and opens the fuel dialog; an empty tank fails the level.
/// </summary>
public class TimeerScript : MonoBehaviour
{
    public Image fuelBar;
    public float fullTankTime = 120f;
    public float lowFuel = 0.2f;
    public GameCompleteScript gamecond;

    float timeLeft;
    bool running;
    bool warned;

    void Start()
    {
        timeLeft = fullTankTime;
    }

    public void settime()
    {
        running = true;
    }

    public void StartTimeAgain()
    {
        running = true;
    }

    public void ResetTime()
    {
        timeLeft = fullTankTime;
        fuelBar.fillAmount = 1;
        warned = false;
        running = true;
    }

    void Update()
    {
        if (!running || !Constants.starttime || Constants.LevelOver)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        fuelBar.fillAmount = timeLeft / fullTankTime;
        if (timeLeft <= 0)
        {
            running = false;
            gamecond.LevelFail();
        }
        else if (!warned && fuelBar.fillAmount <= lowFuel)
        {
            warned = true;
            running = false;
            Time.timeScale = 0;
            GameControl.gameController.fuelbar.GetComponent<Animator>().SetBool("open", false);
            GameControl.gameController.fuelbar.GetComponent<Animator>().SetBool("close", true);
            GameControl.gameController.fuelDialoge.SetActive(true);
        }
    }
}

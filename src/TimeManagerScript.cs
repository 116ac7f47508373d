using UnityEngine;
using UnityEngine.UI;

public class TimeManagerScript : MonoBehaviour
{
    public Text TimeText;
  
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Decrements a shared static every frame, so each active instance shortens the timer
        // again.
        StaticVariables.targetTime -= Time.deltaTime;
        TimeText.text = ToHourseMinutesSeconds(StaticVariables.targetTime);
    }

    /// <summary>
    /// Example: 125.7 gives "02:05". Negative time yields a leading minus per field, since nothing
    /// clamps it.
    /// </summary>
    private string ToHourseMinutesSeconds(float seconds)
    {

        float _seconds = seconds % 60;
        int minutes = ((int)seconds) / 60;
        return ToDualDigit(minutes) + ":" + ToDualDigit((int)_seconds);
    }

    private string ToMinutesSeconds(float seconds)
    {
        float _seconds = seconds % 60;
        int minutes = ((int)seconds) / 60;
        if (!ToDualDigit((int)_seconds).Equals("00"))
            return ToDualDigit(minutes) + "Min, " + ToDualDigit((int)_seconds) + "Sec";
        else return ToDualDigit(minutes)+"Minutes";
    }

    private string ToDualDigit(int value)
    {
        // Pads only 0 to 9, so a negative value keeps its minus in front and minutes of 100 or more
        // print three digits.
        return value >= 0 && value < 10 ? "0" + value : value.ToString();
    }

   
}

using UnityEngine;

/// <summary>
/// Shows and hides the forms, the children of the FORMS_OBJECT, by name.
/// </summary>
public class Forms : MonoBehaviour
{
    /// <summary>
    /// PREF_RATE counts scene starts; at RATE_SHOW_START the rate form is shown and the count starts
    /// again. RATE_DONE, stored by the rate form's OK button, stops the counting.
    /// </summary>
    private readonly int RATE_SHOW_START = 3;
    private readonly int RATE_DONE = 5;

    void Start()
    {
        foreach (Transform form in transform)
        {
            form.gameObject.SetActive(false);
        }

        string firstForm = MainPrefs.FORM_START;
        int rate = PlayerPrefs.GetInt(MainPrefs.PREF_RATE);

        if (rate < RATE_DONE)
        {
            rate++;

            if (rate == RATE_SHOW_START)
            {
                firstForm = MainPrefs.FORM_RATE;
                rate = 0;
            }

            PlayerPrefs.SetInt(MainPrefs.PREF_RATE, rate);
            PlayerPrefs.Save();
        }

        ShowForm(firstForm);
    }

    public void ShowForm(string name)
    {
        transform.Find(name).gameObject.SetActive(true);
    }

    public void HideForm(string name)
    {
        transform.Find(name).gameObject.SetActive(false);
    }
}

/*
 * Button handlers that open fixed web pages through Application.OpenURL.
 */
using UnityEngine;

public class ExtenalLinks : MonoBehaviour
{
   public void PoliticasDePrivacidad() {
        Application.OpenURL("https://studio.example/pol%C3%ADticas-de-privacidad");
    }

    public void ReportarUnBug() {
        Application.OpenURL("https://studio.example/reportar-incidencia");


    }

    public void RateAppGoogle() {
        // Records the rating with GameSession before the store page opens.
        FindObjectOfType<GameSession>().AlreadyRated();

        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
    }
}

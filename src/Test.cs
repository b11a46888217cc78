/*
 * Keeps itself across scene loads and registers the device with Google Cloud Messaging. It shows a
 * one-line status in an on-screen label, and two buttons read or reset a PlayerPrefs string.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    string java_log = string.Empty;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);

        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_failed", On_RegFailed);
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", On_Regstred);
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_loaded", On_MessageLoaded);

        // Registration is requested only after all three listeners are attached, so a fast success
        // or failure event still reaches a handler.
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
    }

    void On_Regstred()
    {
        java_log = "reg";
        // Push notifications are set up only after registration succeeds.
        SA_Singleton<GoogleCloudMessageService>.instance.InitPushNotifications();
    }

    void On_RegFailed()
    {
        java_log = "fail";
    }

    void On_MessageLoaded()
    {
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 800, 100), java_log);

        if (GUI.Button(new Rect(0, 50, 100, 40), "show"))
        {
            java_log = "show " + PlayerPrefs.GetString("aaaaa"," ");
        }

        if (GUI.Button(new Rect(0, 100, 100, 40), "clear"))
        {
            PlayerPrefs.SetString("aaaaa", " ");
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

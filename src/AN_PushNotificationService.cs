/*
 * Selects a push notification service: Google, OneSignal or Parse (0–2).
 */
using UnityEngine;

public enum AN_PushNotificationService {
    Google = 0,
    OneSignal = 1,
    Parse = 2
}

/*
 * Classifies in-app products as consumable, non-consumable or subscription (0–2).
 */
using UnityEngine;

public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

using System;
using UnityEngine;
using Notifications;

/// <summary>
/// Schedules the reminder to come back to the game.
/// </summary>
public class NotifyController : MonoBehaviour {

	// One id, so each call replaces the reminder scheduled before.
	private const int reminderId = 1;

	public void turnOnNotif (int hours) {
		LocalNotification.Schedule(reminderId, TimeSpan.FromHours(hours), Localizator.GetTextValue("push1"), Localizator.GetTextValue("push2"));
	}
}

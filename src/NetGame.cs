using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The network thread: sends the profile whenever Data.isSendRating is set.
/// </summary>
public class NetGame {
	public void Run() {
		// A background thread, so it does not keep a finished program alive.
		Thread.CurrentThread.IsBackground = true;
		while (true) {
			if (Data.isSendRating) {
				try {
					Data.SendRating();
					Data.isSendRating = false;
				} catch (Exception e) {
					// Tried again on a later pass.
					Debug.Log("send failed: " + e.Message);
					Thread.Sleep(1000);
				}
			}
			Thread.Sleep(100);
		}
	}
}

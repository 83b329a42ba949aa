/*
 * Creates a scene-persistent listener object, and wraps a raw device token as both its bytes and a
 * lowercase hex string.
 */
using UnityEngine;

public class DeviceTokenListner :  MonoBehaviour {

		public static void Create() {
			new GameObject("DeviceTockenListner").AddComponent<DeviceTokenListner>();
		}

		private void Awake() {
			// Keeps the listener alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}
	}

	public class IOSNotificationDeviceToken
	{
		private string _tokenString;
		private byte[] _tokenBytes;

		public IOSNotificationDeviceToken(byte[] token) {
			_tokenBytes = token;
			// BitConverter gives "0A-FF" for bytes 0x0A,0xFF; removing dashes and lowering yields
			// "0aff".
			_tokenString = System.BitConverter.ToString(token).Replace("-", string.Empty).ToLower();
		}

		public string tokenString {
			get {
				return _tokenString;
			}
		}
	

		public byte[] tokenBytes {
			get {
				return _tokenBytes;
			}
		}
		
	}

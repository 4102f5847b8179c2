using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Preferences kept in PlayerPrefs with both the name and the value encrypted (AES-256, CBC, zero
/// IV, Base64), so the same text under the same key always gives the same stored text, and that
/// text holds no ';' and no line break (CloudManager splits its payload on both). The key is the
/// SHA-256 of the plain PlayerPrefs entry KeyPref, made on first use; a cloud restore writes that
/// entry back and calls reloadKey.
/// </summary>
public class SecurePrefs {

	private const string KeyPref = "5ffdsp%*$dv+$";
	private static readonly byte[] iv = new byte[16];

	private static string keyText = null;
	private static byte[] key = null;

	/// <summary>
	/// Reads the key entry again, making a new random one when it is missing.
	/// </summary>
	public static void reloadKey() {
		keyText = PlayerPrefs.GetString(KeyPref, string.Empty);
		if (keyText == string.Empty) {
			byte[] fresh = new byte[16];
			RandomNumberGenerator.Fill(fresh);
			keyText = Convert.ToBase64String(fresh);
			PlayerPrefs.SetString(KeyPref, keyText);
			PlayerPrefs.Save();
		}
		key = SHA256.HashData(Encoding.UTF8.GetBytes(keyText));
	}

	// The stored entry is checked on each use, so a wiped or replaced preferences file never
	// leaves a stale key in memory.
	private static Aes getAes() {
		if (key == null || PlayerPrefs.GetString(KeyPref, string.Empty) != keyText) {
			reloadKey();
		}
		Aes aes = Aes.Create();
		aes.Key = key;
		return aes;
	}

	public static string Encrypt(string text) {
		using (Aes aes = getAes()) {
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
		}
	}

	/// <summary>
	/// Gives null for text that is not the encryption of anything under the current key.
	/// </summary>
	private static string Decrypt(string text) {
		try {
			using (Aes aes = getAes()) {
				return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
			}
		} catch (FormatException) {
			return null;
		} catch (CryptographicException) {
			return null;
		}
	}

	public static bool HasKey(string name) {
		return PlayerPrefs.HasKey(Encrypt(name));
	}

	public static void deleteKey(string name) {
		PlayerPrefs.DeleteKey(Encrypt(name));
	}

	/// <summary>
	/// The stored value as it is, still encrypted; empty when there is none.
	/// </summary>
	public static string RAWGetString(string name) {
		return PlayerPrefs.GetString(Encrypt(name), string.Empty);
	}

	public static void SetString(string name, string value) {
		PlayerPrefs.SetString(Encrypt(name), Encrypt(value));
	}

	/// <summary>
	/// A missing or unreadable value gives defaultValue.
	/// </summary>
	public static string GetString(string name, string defaultValue) {
		if (!HasKey(name)) {
			return defaultValue;
		}
		string value = Decrypt(RAWGetString(name));
		return value != null ? value : defaultValue;
	}

	public static string GetString(string name) {
		return GetString(name, string.Empty);
	}

	// Ints are stored as their decimal text, so a cloud restore can write them back with
	// PlayerPrefs.SetString like every other secure value.
	public static void SetInt(string name, int value) {
		SetString(name, value.ToString());
	}

	public static int GetInt(string name, int defaultValue) {
		int value;
		if (int.TryParse(GetString(name, null), out value)) {
			return value;
		}
		return defaultValue;
	}
}

using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES (CBC, PKCS7) of the saved player data with the game's own key; the bytes made by
/// EncryptStringToBytes_Aes are read back with DecryptStringFromBytes_Aes.
/// </summary>
public class AesEncrypt {

	static AesEncrypt instance;

	// 256-bit key and 128-bit IV, generated once for the game.
	static readonly byte[] Key = System.Convert.FromBase64String("EkMujBNRcMVpESDKucgfXRPYXhtNxe++YgN9ZMBWEcQ=");
	static readonly byte[] IV = System.Convert.FromBase64String("v0kDg6nlJ1BL2u7HYLltlw==");

	public static AesEncrypt Instance {
		get {
			if(instance == null)
				instance = new AesEncrypt();
			return instance;
		}
	}

	public byte[] EncryptStringToBytes_Aes(string plainText) {
		using(Aes aes = Aes.Create()) {
			aes.Key = Key;
			aes.IV = IV;
			using(ICryptoTransform encryptor = aes.CreateEncryptor())
			using(MemoryStream ms = new MemoryStream()) {
				using(CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
				using(StreamWriter sw = new StreamWriter(cs, new UTF8Encoding(false))) {
					sw.Write(plainText);
				}
				return ms.ToArray();
			}
		}
	}

	public string DecryptStringFromBytes_Aes(byte[] cipherText) {
		using(Aes aes = Aes.Create()) {
			aes.Key = Key;
			aes.IV = IV;
			using(ICryptoTransform decryptor = aes.CreateDecryptor())
			using(MemoryStream ms = new MemoryStream(cipherText))
			using(CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
			using(StreamReader sr = new StreamReader(cs, Encoding.UTF8)) {
				return sr.ReadToEnd();
			}
		}
	}
}

using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace SimuZen.Utils {
  public static class XMLUtils {
    // AES-128-CBC con relleno PKCS7; el README muestra cómo cifrar y descifrar con openssl
    private const string Key = "SimuZenHudKey128";
    private const string IV = "SimuZenHudIV0001";

    public static T ParseMessageFromEncryptedFile<T>(string file) {
      using Aes aes = Aes.Create();
      // Sixteen ASCII characters give the 16 bytes of an AES-128 key, and the IV fills one 16-byte
      // block.
      aes.Key = Encoding.ASCII.GetBytes(Key);
      // A wrong key or bad padding throws CryptographicException.
      byte[] xml = aes.DecryptCbc(File.ReadAllBytes(file), Encoding.ASCII.GetBytes(IV));
      return (T) new XmlSerializer(typeof(T)).Deserialize(new MemoryStream(xml));
    }
  }
}

/*
 * Signs and SM4-encrypts message text, using keys read once from EncrypInfo.ini in the program
 * directory when the object is built. Signature parses the stored hex private key on the sm2p256v1
 * curve. Encrypt and Decrypt share one helper that builds a fresh cipher for each call, so an
 * instance keeps no cipher state between calls.
 */
using System;
using System.Text;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace MedicalInsurance.Common
{
    /// <summary>
    /// 医保报文加解密与签名（国密）
    /// 加密：明文按UTF-8编码，SM4/ECB/PKCS7Padding，结果Base64；解密反之
    /// 签名：SM3withSM2（默认用户ID 1234567812345678），DER编码后Base64
    /// 密钥取EncrypInfo.ini的[WelriRenEncrypt]节：sm4Key（32位十六进制）、sm2PrivateKey（64位十六进制）；
    /// 同节的sm2PublicKey（04开头的非压缩公钥）供中心验签
    /// </summary>
    public class WelriRenEncrypt
    {
        private string sm4Key;
        private string sm2PrivateKey;

        public WelriRenEncrypt()
        {
            // A missing file, section or key leaves the field as an empty string, because IniFile
            // returns "" in those cases.
            IniFile configFile = new IniFile(GlobalVariables.currentDirectory + "\\EncrypInfo.ini");
            sm4Key = configFile.ReadValue("WelriRenEncrypt", "sm4Key");
            sm2PrivateKey = configFile.ReadValue("WelriRenEncrypt", "sm2PrivateKey");
        }

        /// <summary>
        /// 签名
        /// </summary>
        /// <param name="source">签名原文</param>
        public string Signature(string source)
        {
            X9ECParameters curve = GMNamedCurves.GetByName("sm2p256v1");
            // The private key hex is read as an unsigned base-16 integer and tied to the curve's
            // domain parameters.
            ECPrivateKeyParameters privateKey = new ECPrivateKeyParameters(new BigInteger(sm2PrivateKey, 16), new ECDomainParameters(curve));
            ISigner signer = SignerUtilities.GetSigner("SM3withSM2");
            signer.Init(true, privateKey);
            byte[] data = Encoding.UTF8.GetBytes(source);
            signer.BlockUpdate(data, 0, data.Length);
            return Convert.ToBase64String(signer.GenerateSignature());
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="plainText">明文</param>
        public string Encrypt(string plainText)
        {
            // PKCS7 always adds padding. A 5-byte text becomes one 16-byte block (24 Base64
            // characters), and a 16-byte text becomes 32 bytes (44 characters).
            return Convert.ToBase64String(sm4(true, Encoding.UTF8.GetBytes(plainText)));
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="cipherText">Base64密文</param>
        public string Decrypt(string cipherText)
        {
            return Encoding.UTF8.GetString(sm4(false, Convert.FromBase64String(cipherText)));
        }

        private byte[] sm4(bool forEncryption, byte[] data)
        {
            IBufferedCipher cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            // Hex.Decode turns the 32 hex characters into the 16-byte SM4 key. ECB uses no IV, so
            // equal plaintext blocks encrypt to equal ciphertext blocks.
            cipher.Init(forEncryption, ParameterUtilities.CreateKeyParameter("SM4", Hex.Decode(sm4Key)));
            return cipher.DoFinal(data);
        }
    }
}

/*
 * Checks an RSA signature where the message, signature and key all arrive as Base64, with the key
 * as SubjectPublicKeyInfo bytes.
 */
using System;
using System.Security.Cryptography;

namespace CalneDor.Blazor.Licensing {

  internal static class RSAVerifier {

    internal static bool VerifySignature(string message, string signature, string publicKey) {
      byte[] messageData = Convert.FromBase64String(message);
      byte[] signatureData = Convert.FromBase64String(signature);
      byte[] publicKeyData = Convert.FromBase64String(publicKey);

      using (RSA rsa = RSA.Create()) {
        rsa.ImportSubjectPublicKeyInfo(publicKeyData, out int len);

        // Expects PKCS#1 v1.5 over a SHA-256 hash of the decoded message.
        return rsa.VerifyData(messageData, signatureData, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
      }
    }
  }

}

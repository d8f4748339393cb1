/*
 * Encrypts a sample string with AesEncryptor on Start, then decrypts the result and logs both the
 * encrypted and decrypted text.
 */
using UnityEngine;
namespace ObvaTro
{
    public class ScriptSample : MonoBehaviour
    {
        void Start()
        {
            // encrypt
            string text = "I love you... ";
            string encText = AesEncryptor.Encrypt(text);
            Debug.Log("encText = " + encText);
            
            // decrypt
            string decText = AesEncryptor.DecryptString(encText);
            Debug.Log("decText = " + decText);
        }

        void Update()
        {
        
        }
    }
}

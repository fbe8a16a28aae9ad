/*
 * Decodes a Base64 DER RSA public key into its modulus and exponent. It logs both in Base64 as C#
 * field declarations matching DESlicense's key fields.
 */
using UnityEngine;
using System;

namespace landaRia.Utilities.Android
{
	/// <summary>
	/// Retrieved Modulus (Base64) and Exponent (Base64)
	/// </summary>
    public class DESparser : MonoBehaviour  
    {
        //RSA public key (Base64)
        public TextAsset m_PublicKey_Base64;
        private global::System.Security.Cryptography.RSAParameters m_PublicKey = new global::System.Security.Cryptography.RSAParameters();
			
		private void Start () 
		{
			// The parsed values are written directly into m_PublicKey's fields through ref
			// parameters.
			SimpleParseASN1(m_PublicKey_Base64.text, ref m_PublicKey.Modulus, ref m_PublicKey.Exponent);
			string modulus = Convert.ToBase64String(m_PublicKey.Modulus);
			string exponent = Convert.ToBase64String(m_PublicKey.Exponent);
	
			Debug.Log("private string m_PublicKey_Modulus_Base64 = \""+modulus+"\";");
			Debug.Log("private string m_PublicKey_Exponent_Base64 = \""+exponent+"\";");
		}
	
		public void SimpleParseASN1 (String publicKey, ref byte[] modulus, ref byte[] exponent) 
		{
        Byte [] pkSource = Convert.FromBase64String(publicKey);
        Type asn1 = Type.GetType("Mono.Security.ASN1");

        global::System.Reflection.ConstructorInfo asnCString = asn1.GetConstructor(new Type[] { typeof(byte[]) });
        global::System.Reflection.PropertyInfo pValue = asn1.GetProperty("Value");
        global::System.Reflection.PropertyInfo pItem = asn1.GetProperty("Item");

        object derConstructor = asnCString.Invoke(new object[] { pkSource });
        // Element 1 of the outer sequence is the bit string holding the key. Its first byte is the
        // unused-bits count, so it is dropped before reparsing.
        object itemGetter = pItem.GetValue(derConstructor, new object[] { 1 });
        
        Byte[] m = (Byte[])pValue.GetValue(itemGetter, null);
        Byte[] realExp = new Byte[m.Length - 1];
        
        Array.Copy(m, 1, realExp, 0, m.Length - 1);

        derConstructor = asnCString.Invoke(new object[] { realExp });
        // The inner sequence holds the modulus at index 0 and the exponent at index 1.
        object modulusGetter = pItem.GetValue(derConstructor, new object[] { 0 });
        object exponentGetter = pItem.GetValue(derConstructor, new object[] { 1 });

        modulus = (byte[])pValue.GetValue(modulusGetter, null);
        exponent = (byte[])pValue.GetValue(exponentGetter, null);
    }
}
}

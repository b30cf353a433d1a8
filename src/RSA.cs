using System;
using System.Reflection;
using System.Security.Cryptography;

class RSA
{
	/// <summary>	
	/// parse the public key, using reflection. 
	/// </summary>
	/// <param name="publicKey">Public key.</param>
	/// <param name="modulus">Modulus.</param>
	/// <param name="exponent">Exponent.</param>
	public static void SimpleParseASN1(string publicKey, ref byte[] modulus, ref byte[] exponent)
	{			
		// decode public key
		byte[] Buffer = Convert.FromBase64String(publicKey);
		
		// Returns null if Mono.Security.ASN1 cannot be loaded, and the calls below then throw.
		Type ASN1= System.Type.GetType("Mono.Security.ASN1");
		
		ConstructorInfo ASN1Cons = ASN1.GetConstructor(new System.Type[] { typeof(byte[]) });
		
		PropertyInfo ASN1Val = ASN1.GetProperty("Value");
		
		PropertyInfo ASN1Item = ASN1.GetProperty("Item");
		// SEQUENCE
		object Obj0_ = ASN1Cons.Invoke(new object[] { Buffer });
		// INTEGER
		object Obj1_ = ASN1Item.GetValue(Obj0_, new object[] { 1 });
		
		byte[] intbyte = (byte[])ASN1Val.GetValue(Obj1_, null);
		
		// Drops the first BIT STRING byte (the unused-bits count) so what remains parses as the
		// inner SEQUENCE of modulus and exponent.
		byte[] Bytes1 = new byte[intbyte.Length - 1];
		
		Array.Copy(intbyte, 1, Bytes1, 0, intbyte.Length - 1);
		
		
		Obj0_ = ASN1Cons.Invoke(new object[] { Bytes1 });
		object Obj2_ = ASN1Item.GetValue(Obj0_, new object[] { 0 });
		object Obj3_ = ASN1Item.GetValue(Obj0_, new object[] { 1 });
		// the byt Stream of the PublicKey and Exponent
		modulus = (byte[])ASN1Val.GetValue(Obj2_, null);
		exponent = (byte[])ASN1Val.GetValue(Obj3_, null);
	}
}

using System.Text;

public static class MD5 {

	// Lowercase hex MD5 of the string's UTF-8 bytes.
	public static string MD5Sum(string strToEncrypt){
		var hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		var text = new StringBuilder();
		foreach(var b in hash)
			text.Append(b.ToString("x2"));
		return text.ToString();
	}
}

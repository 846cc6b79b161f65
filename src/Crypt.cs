/*
 * Implements the RC4 stream cipher in static state, plus hex helpers and a key builder. SetPwd
 * runs the key schedule into the shared initState. Encrypt and Decrypt each set their own key
 * string first, then copy initState and XOR the data with the keystream. GetKey reads a digit
 * string from a connection by AT command and joins it with a timestamp and constant fields. It
 * then encrypts the result and returns it as lowercase hex.
 */
using System;
using Common;

class Crypt
{
  static char cDelim = ':';
  static string imei = "";
  static string imsi = "";

  /// <summary>
  /// Filled by SetPwd and only copied by Encrypt and Decrypt, so every call starts the keystream
  /// from the beginning.
  /// </summary>
  private static Byte[] initState = null;
  public static Byte[] Encrypt(Byte[] clearText)
  {
    SetPwd(ForEnCrypt());
    int i = 0;
    int j = 0;
    int cipherLen = clearText.Length;
    Byte[] state = new Byte[256];
    Byte[] cipher = new Byte[cipherLen];

    // Works on a copy so initState stays usable for the next call.
    System.Array.Copy(initState, 0, state, 0, state.Length);

    for (int k = 0; k < cipherLen; ++k)
    {
      i = (i + 1) & 0xFF;
      j = (j + state[i]) & 0xFF;

      Byte t = state[i]; state[i] = state[j]; state[j] = t;
      int tmp = (state[i] + state[j]) & 0xFF;

      // Output is input XOR keystream, so running the same key over the output gives back the
      // input.
      cipher[k] = (Byte)(clearText[k] ^ state[tmp]);
    }
    return cipher;
  }//--------------------------------------------------------------------------
  public static string Encrypt(string s)
  {
    return new string(ByteArray2Hex(Encrypt(System.Text.Encoding.ASCII.GetBytes(s))));
  }//--------------------------------------------------------------------------
  public static Byte[] Decrypt(Byte[] cipherText)
  {
    // Uses the key string from ForDeCrypt, which differs from the one Encrypt uses.
    SetPwd(ForDeCrypt());
    int i = 0;
    int j = 0;
    int cipherLen = cipherText.Length; ;
    Byte[] state = new Byte[256];
    Byte[] cipher = new Byte[cipherLen];

    initState.CopyTo(state, 0);

    for (int k = 0; k < cipherLen; ++k)
    {
      i = (i + 1) & 0xFF;
      j = (j + state[i]) & 0xFF;

      Byte t = state[i]; state[i] = state[j]; state[j] = t;
      int tmp = (state[i] + state[j]) & 0xFF;

      cipher[k] = (Byte)(cipherText[k] ^ state[tmp]);
    }
    return cipher;
  }//--------------------------------------------------------------------------
  public static string Decrypt(string s)
  {
    // The input must be hex as made by ByteArray2Hex; the decrypted bytes are read back as ASCII.
    return System.Text.Encoding.ASCII.GetString(Decrypt(Hex2ByteArray(s)));
  }//--------------------------------------------------------------------------
  private static string ForEnCrypt()
  {
    string k = "ENCRYPT_KEY_PLACEHOLDER";
    return new string(new char[] { cDelim }) + k + ":)";
  }//--------------------------------------------------------------------------
  private static string ForDeCrypt()
  {
    string k = "DECRYPT_KEY_PLACEHOLDER";
    return ":)" + k + new string(new char[] { cDelim });
  }//--------------------------------------------------------------------------
  /// <summary>
  /// Key schedule: starts from the identity permutation, then swaps each entry with the one picked
  /// by the running sum of the entry and the key byte, cycling through the key by index modulo its
  /// length.
  /// </summary>
  private static void SetPwd(string keyStr)
  {
    Byte[] key = System.Text.Encoding.ASCII.GetBytes(keyStr);

    if (initState == null) initState = new Byte[256];

    int i;
    for (i = 0; i < 256; i++)
      initState[i] = (Byte)i;

    int j = 0;
    int tmp = 0;

    for (int k = 0; k < 256; k++)
    {
      int state = initState[k] & 0xFF;
      int keyByte_i = key[j] & 0xFF;
      tmp = (keyByte_i + state + tmp) & 0xFF;

      Byte t = initState[k];
      initState[k] = initState[tmp];
      initState[tmp] = t;

      j = (j + 1) % key.Length;
    }
    return;
  }//-------------------------------------------------------------------------
  static private char[] kDigits = new char[] { '0', '1', '2', '3', '4', '5',
                 '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'};
  /// <summary>
  /// Each byte gives two lowercase digits, high nibble first; e.g. 0x3C gives k = 3 and l = 12, so
  /// "3c".
  /// </summary>
  public static char[] ByteArray2Hex(Byte[] raw)
  {
    char[] hex = new char[raw.Length * 2];
    int len = raw.Length;

    for (int i = 0; i < len; ++i)
    {
      int j = (raw[i] + 256) % 256;
      int k = j >> 4;
      int l = j & 0x0f;
      hex[i * 2] = kDigits[k];
      hex[i * 2 + 1] = kDigits[l];
    }//i
    return hex;
  }//-------------------------------------------------------------------------
  /// <summary>
  /// Reads pairs of hex digits, e.g. "3c" becomes 60; an odd trailing character is ignored and any
  /// non-hex pair throws FormatException.
  /// </summary>
  public static Byte[] Hex2ByteArray(string s)
  {
    int len = s.Length / 2;
    Byte[] b = new Byte[len];
    for (int i = 0; i < len; i++)
    {
      b[i] = (byte)System.Int32.Parse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
    }//i
    return b;
  }//--------------------------------------------------------------------------
  /// <summary>
  /// Any failure, from the connection or from parsing, makes it return an empty string.
  /// </summary>
  public static string GetKey(Connection connection)
  {
    try
    {
      GetParams(connection);
      SetPwd(ForEnCrypt());
      // Whole seconds between local DateTime.Now and the fixed base date, cast to int.
      TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1);
      int currentTimeStamp = (int)ts.TotalSeconds;
      // Plaintext is five ':'-separated fields: the digits read from the device, imsi, the
      // timestamp, "0" and "0".
      string res = Encrypt(imei + cDelim + imsi + cDelim + currentTimeStamp + cDelim + "0" + cDelim + "0");
      return res;

    }
    catch (Exception)
    {
      return string.Empty;
    }

  }
  private static void GetParams(Connection connection)
  {
    imei = string.Empty;
    string cmd = "AT+GSN";
    connection.WriteLine(cmd);
    // The first line read is discarded and the reply is taken from the second line; only its
    // decimal digits are kept.
    connection.ReadLine_trimRN();
    string ss = connection.ReadLine_trimRN();
    for (int i = 0; i < ss.Length; i++)
    {
      char ch = ss[i];
      if (ch >= '0' && ch <= '9')
        imei += ch;
    }
    imsi = "0";
  }
}//Crypt

/*
 * Hashes the single password argument's UTF-16 bytes followed by a random 16-byte salt with SHA-1,
 * then prints "hash,salt" in Base64; any other argument count prints a usage line.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class SaltHash
{
  public static void Main(string[] args)
  {
    if (args.Length != 1)
      Console.WriteLine("Usage salthash passwd");
    else
    {
      RandomNumberGenerator rng;
      HashAlgorithm ha;
      CryptoStream cs;
      byte[] rnd, data;
      StringBuilder res;

      // create salt
      rng = RandomNumberGenerator.Create();
      rnd = new byte[16];
      rng.GetBytes(rnd);

      // convert pass into bytes
      data = System.Text.Encoding.Unicode.GetBytes(args[0]);

      // hash (pass+salt)
      ha = SHA1.Create ();

      // Output goes to Stream.Null, so the stream only feeds bytes through ha; FlushFinalBlock
      // finalizes ha.Hash.
      using (cs = new CryptoStream (Stream.Null, ha, CryptoStreamMode.Write))
      {
        cs.Write (data, 0, data.Length);
        // The salt follows the password, so checking needs this same order.
        cs.Write (rnd, 0, rnd.Length);
        cs.FlushFinalBlock();
      }

      // convert to string
      res = new StringBuilder(256);
      res.Append(Convert.ToBase64String(ha.Hash));
      res.Append(",");
      res.Append(Convert.ToBase64String(rnd));

      Console.WriteLine(res.ToString());      
    }
  }
}

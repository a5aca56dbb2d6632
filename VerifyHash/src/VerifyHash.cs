using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class VerifyHash {
   /// <summary>
   /// Expects exactly two arguments: the password and a blob made of a base64 hash, a comma, then a
   /// base64 salt.
   /// </summary>
   public static void Main(String[] args) {
      if(args.Length!=2)
         Console.WriteLine("Usage verifyhash passwd hashBlob");
      else {
        String passwd;
        String hashBlob;
        int loc;
        
        passwd=args[0];
        hashBlob=args[1];
        // Base64 text never contains a comma, so the first comma separates the hash from the salt.
        loc=hashBlob.IndexOf(",");
        if( loc==-1 )
            Console.WriteLine("Can't find delimiter for salt...exiting without match");
        else {
            String hash;
            String salt;
            byte [] hashBin;
            byte [] saltBin;
            byte [] passwdBin;
            
            hash=hashBlob.Substring(0,loc);
            salt=hashBlob.Substring(loc+1);
            saltBin=Convert.FromBase64String(salt);
            // The password bytes are UTF-16 little-endian, so "ab" gives four bytes; the stored
            // hash only matches if it was built the same way.
            passwdBin=System.Text.Encoding.Unicode.GetBytes(passwd);
            HashAlgorithm alg=SHA1.Create();

            // Stream.Null discards the output; closing the stream finalizes the SHA-1 over
            // password then salt, which fills alg.Hash.
            CryptoStream cs = new CryptoStream(Stream.Null, alg, CryptoStreamMode.Write);
            cs.Write(passwdBin, 0, passwdBin.Length);
            cs.Write(saltBin, 0, saltBin.Length);
            cs.Close();
            byte [] computedHash = alg.Hash;

            bool match=false;
            bool mismatch=false;

            hashBin=Convert.FromBase64String(hash);
            // Differing lengths leave match false; otherwise the first differing byte ends the
            // loop.
            if( computedHash.Length==hashBin.Length ) {
                for(int i=0; i < computedHash.Length; i++ )
                    if( computedHash[i]!=hashBin[i] ) {
                        mismatch=true;
                        break;
                    }
                match=!mismatch;
            }
            if( match ) Console.WriteLine("Password verified");
            else Console.WriteLine("Password failed verification");
         }
      }
   }
}

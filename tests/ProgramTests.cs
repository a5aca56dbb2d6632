/*
 * Tests two command-line entry points through their printed output: SaltHash makes a
 * comma-separated blob from a password, VerifyHash checks a password against such a blob, and bad
 * input prints usage or delimiter messages.
 */
using System;
using System.IO;
using Xunit;

// One class, so the tests never redirect Console at the same time.
public class ProgramTests
{
  /// <summary>
  /// Console.Out is restored in finally, so a throwing Main cannot leave later tests writing into
  /// this buffer; Trim drops the trailing newline.
  /// </summary>
  static string Run(Action<string[]> main, params string[] args)
  {
    var output = new StringWriter();
    var saved = Console.Out;
    Console.SetOut(output);
    try { main(args); }
    finally { Console.SetOut(saved); }
    return output.ToString().Trim();
  }

  [Fact]
  public void BlobFromSaltHashVerifiesOnlyForItsPassword()
  {
    string blob = Run(SaltHash.Main, "pa55word");
    Assert.Equal("Password verified", Run(VerifyHash.Main, "pa55word", blob));
    Assert.Equal("Password failed verification", Run(VerifyHash.Main, "pa55wore", blob));
    // Two runs on one password must differ in the second field, so blobs aren't repeatable.
    Assert.NotEqual(blob.Split(',')[1], Run(SaltHash.Main, "pa55word").Split(',')[1]);
  }

  [Fact]
  public void BlobMadeOutsideTheCodeVerifies()
  {
    Assert.Equal("Password verified",
      Run(VerifyHash.Main, "secret", "3RTyhi+Mv1KLIsCJBQBI4/nCHqU=,MPPexeoslNk7gyJpRuY5cw=="));
  }

  [Fact]
  public void ErrorPathsPrintTheirMessages()
  {
    Assert.Equal("Can't find delimiter for salt...exiting without match",
      Run(VerifyHash.Main, "secret", "no-comma"));
    Assert.Equal("Usage salthash passwd", Run(SaltHash.Main));
    Assert.Equal("Usage verifyhash passwd hashBlob", Run(VerifyHash.Main, "secret"));
  }
}

/*
 * Adds the encryption sample, runs one frame, and checks its log for a Base64-style cipher line
 * followed by the decrypted text.
 */
using UnityEngine;
using Xunit;

public class SampleTests : GameTest {
	[Fact]
	public void EncryptionSampleLogsCipherThenPlainText () {
		Add<ObvaTro.ScriptSample> ();
		string log = Log (() => Engine.Frame (0.1f));
		Assert.Matches ("^encText = [A-Za-z0-9+/=]{24,}\ndecText = I love you... \n$", log.Replace ("\r", ""));
	}

	static T Add<T> () where T : Component { return new GameObject ("Sample").AddComponent<T> (); }
}

using landaRia.System.Frame;
using landaRia.Utilities.Events;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Checks the Google Play license through the LVL service binder and verifies the signed response.
/// </summary>
public class DESlicense : MonoBehaviour
{
	#region Configuration

    public TextAsset ServiceBinder;

	public bool googlePlay;

	#endregion

	#region Singleton

	private static DESlicense licenceInstance;

	/// <summary>
	/// get singleton instance
	/// </summary>
	/// <value>The instance.</value>
	public static DESlicense Instance { get { return licenceInstance; } }

	#endregion

	#region Process

	private AndroidJavaObject m_Activity;
    private AndroidJavaObject m_LVLCheckType;
    private AndroidJavaObject m_LVLCheck;

	/// <summary>
	/// Starts true and only Process clears it, so IsLicensed reports true until a verified response
	/// with code 1 arrives, including off Android.
	/// </summary>
	private bool licenseStatus = true;

	public bool IsGooglePlay()
	{
		bool isGooglePlayTrue = true;
		return Application.platform == RuntimePlatform.Android && googlePlay == isGooglePlayTrue;
	}

	/// <summary>
	/// is license checked.
	/// </summary>
	/// <returns><c>true</c>, if license was checked, <c>false</c> otherwise.</returns>
	public bool IsLicensed()
	{
		return licenseStatus;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Only the first instance becomes the singleton; later instances stay active but are not
		// reachable through Instance.
		if (licenceInstance == null)
		{
			licenceInstance = this;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		if(IsGooglePlay())
		{
			AndroidJavaObject androidBuild = new AndroidJavaClass("android.os.Build");

			// A zero raw class pointer means the Java class could not be resolved, so no Java
			// calls are attempted.
			bool isAndroid = (androidBuild.GetRawClass() != IntPtr.Zero);

			if(!isAndroid)
			{
				return;
			}

			// DESstart.Instance must already be set by its Awake; the license check only begins
			// once all scenes are ready.
			DESstart.Instance.OnReadyEvent += OnReady;
		
			m_PublicKey.Modulus  = Convert.FromBase64String(m_PublicKey_Modulus_Base64);
			m_PublicKey.Exponent = Convert.FromBase64String(m_PublicKey_Exponent_Base64);
		
			// Byte array containing the compiled dex file
			byte[] serviceBinder = ServiceBinder.bytes;
		
			// The jar is written under cacheDir/packageName and loaded, then ServiceBinder is
			// resolved before the directory is deleted, because the loader reads classes.jar from
			// there.
			AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
			// Current Activity instance
			m_Activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		  
			// Get the package name
			string packageName = m_Activity.Call<string>("getPackageName");
		
			// Get the cache directory for current activity
			string codePath = Path.Combine(m_Activity.Call<AndroidJavaObject>("getCacheDir").Call<string>("getPath"), packageName);
		
			// Create the folders if they don't exist
			Directory.CreateDirectory(codePath);
		
			// Write the file
			File.WriteAllBytes(codePath + "/classes.jar", serviceBinder);
		
			// Create dalvik folder for optimized files
			Directory.CreateDirectory(codePath + "/odex");
        
			// Create DexClassLoader instance
			AndroidJavaObject newLoader = new AndroidJavaObject(
				"dalvik.system.DexClassLoader",
				codePath + "/classes.jar",                 // path to .jar file
				codePath + "/odex",                        // pat to optimized directory
				null,                                      // path to additional native library, we pass null here
				m_Activity.Call<AndroidJavaObject>("getClassLoader"));      // current ClassLoader

            // Import LVL ServiceBinder class
			m_LVLCheckType = newLoader.Call<AndroidJavaObject>("findClass", "com.unity3d.plugin.lvl.ServiceBinder");

            // Remove the files
			System.IO.Directory.Delete(codePath, true);

			#pragma warning disable 219
		
			SHA1 hash = new SHA1CryptoServiceProvider();

			#pragma warning restore 219
		}
	}

	/// <summary>
	/// Starts the license check once all scenes are ready.
	/// </summary>
	/// <param name="eventObject">Event object.</param>
	private void OnReady(DESevent eventObject)
	{
        byte[] nonceBytes = new byte[4];
        using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
        {
            random.GetBytes(nonceBytes);
        }
        // Masking with int.MaxValue clears the sign bit so the nonce is never negative, e.g. -5
        // becomes 2147483643.
        int num = BitConverter.ToInt32(nonceBytes, 0) & int.MaxValue;

        // The activity array is wrapped once more so newInstance receives it as its argument
        // array, passing the activity as the single constructor argument.
        object[] args = new object[1] { new AndroidJavaObject[1] { m_Activity } };

        AndroidJavaObject[] constr = m_LVLCheckType.Call<AndroidJavaObject[]>("getConstructors");
        m_LVLCheck = constr[0].Call<AndroidJavaObject>("newInstance", args);
        // The Java side runs Process as a Runnable when the check completes, leaving its results
        // in the _arg0.._arg2 fields.
        m_LVLCheck.Call("create", num, new AndroidJavaRunnable(Process));
    }

	/// <summary>
	/// Validates the LVL response
	/// http://developer.android.com/google/play/licensing/licensing-verify-responses.html
	/// </summary>
	private void Process()
	{
		if (m_LVLCheck == null)
		{
			return;
		}

		// Retrieve values from LVLCheck
		int responseCode = m_LVLCheck.Get<int>("_arg0");
		string data = m_LVLCheck.Get<string>("_arg1");
        string signature = m_LVLCheck.Get<string>("_arg2");
		
        // Cleared once the results are read, so any later callback returns at the null check.
        m_LVLCheck = null;
		
        string reason = responseCode.ToString();
		
        // Check if we got valid data
		if (responseCode < 0 || string.IsNullOrEmpty (data) || string.IsNullOrEmpty (signature))
		{
			return;
		}
		
        byte[] dataBuff = Encoding.UTF8.GetBytes(data);
		// Convert.FromBase64String throws FormatException on a malformed signature.
		byte[] signBuff = Convert.FromBase64String(signature);
		
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
		rsa.ImportParameters(m_PublicKey);

	    SHA1Managed sha = new SHA1Managed();
		byte[] signHash = sha.ComputeHash(dataBuff);
        // Checks a PKCS#1 v1.5 RSA signature over the SHA-1 digest of the UTF-8 response text.
        bool verified = rsa.VerifyHash(signHash, CryptoConfig.MapNameToOID("SHA1"), signBuff);

        if (!verified)
        {
			return;
		}

		// Verification success, it is safe to process data
        int colonidx = data.IndexOf(':');
		// Only text before the first colon is split on '|', e.g. "1|x|y:z" gives ["1","x","y"];
		// the first field must equal the response code.
		string params1 = colonidx != -1 ? data.Substring(0, colonidx) : data;
		
        string[] responseData = params1.Split('|');
        if (responseData[0].CompareTo(responseCode.ToString()) != 0)
        {
			return;
		}

		// reason is the response code as text, so only code 1 clears the license flag and every
		// other verified code leaves it unchanged.
		if(reason == "1")
		{
			licenseStatus = false;
		}
	}

	#endregion

    #region Hash Keys

    private RSAParameters m_PublicKey = new RSAParameters();
    private string m_PublicKey_Modulus_Base64 = "YOUR_LVL_PUBLIC_KEY_MODULUS_BASE64";
    private string m_PublicKey_Exponent_Base64 = "AQAB";

	#endregion
}

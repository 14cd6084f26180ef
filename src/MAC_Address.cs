using UnityEngine;
using System.Linq;
using System.Net.NetworkInformation;

/// <summary>
/// Reads a network adapter's physical address in Awake and draws it on screen when debug is true.
/// </summary>
public class MAC_Address : MonoBehaviour {
  public static MAC_Address manager = null;
  string mac;
  public bool debug;
  
  
	void OnGUI () {
    if (debug)
      GUI.Label(new Rect(10,10, Screen.width, 30), "MAC : " + mac);
	}
  
  void Awake () {
    manager = this;
    // The first ethernet or wireless adapter that is up. With no matching adapter, FirstOrDefault
    // returns null and mac stays null.
    mac = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet || n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) && n.OperationalStatus == OperationalStatus.Up)
                                                                                                                      ?.GetPhysicalAddress().ToString();
  }

}

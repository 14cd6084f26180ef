/// <summary>
/// A class with only an empty public constructor and no state or behaviour.
/// </summary>
public class DALTELIX_MD5 {
  public DALTELIX_MD5() {
    
  }
}

/*
 * Holds references for a country picker: the scroll list, item and letter prefabs, the flag
 * sprite, the chosen country code and the OK and Cancel buttons; its handlers, Start and reset
 * methods have empty bodies.
 */
using UnityEngine;

public class MenuChooseCountry : MonoBehaviour {
  public UIScrollList scrollListCountries;
  public GameObject listCountriesItemPrefab;
  public Transform positionFirstGroupOfLetters;
  public Transform positionSecondGroupOfLetters;
  public GameObject letterPrefab;
  public PackedSprite sprYourCountryFlag;
  string currentCountryCode;
  public GameObject buttonOK;
  public GameObject buttonCANCEL;
  public GameObject msgGOPrefab;
  GameObject msgGO;
  
  public void ResetYourCountry(string countryCode) {
  }
  
  void ResetScrollingList(char character) {
  }
  
  void Start () {
  }
  
  void LetterButtonHasBeenHit(UIButton button) {
  }
  
  void CountryButtonHasBeenHit(UIButton button) {
  }
  
  void OkButtonHasBeenHit() {
  }
  
  void CancelButtonHasBeenHit() {
  }
}

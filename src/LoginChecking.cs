/*
 * Each frame writes "true" or "false" into the Text on this object, depending on whether
 * MultiplayManager reports the player as authenticated.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class LoginChecking : MonoBehaviour
{
    public Text _Text;
    void Start()
    {
        _Text = GetComponent<Text>();
    }

    void Update()
    {
        if(MultiplayManager.Instance.Authenticated == true){
          _Text.text = "true";
        }else{
          _Text.text = "false";
        }
    }
}

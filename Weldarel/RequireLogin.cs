using UnityEngine;
using melrano;
using weldarel.model;

public class RequireLogin : weldarel.ADownload
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Recreates the user model before leaving, so no state from the old session reaches login.
    /// </summary>
    public void requireLogin() {
        UserModel.recreateModel();
        LoadScene("LoginScene");
    }
}

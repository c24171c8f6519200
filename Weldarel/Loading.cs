/*
 * Loading overlay timer: after one second it shows go, and after fourteen it hides loading through
 * the pending request handler, shows a connection-error toast and clears GGMethod's loading state
 * and handler.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    public GameObject go;

    private float tmpTime;

    void Start()
    {
        tmpTime = 0;
    }

    void Update()
    {
        tmpTime += Time.deltaTime;
        if (tmpTime > 1)
        {
            go.SetActive(true);
        }
        if (tmpTime > 14)
        {
            GGMethod.getInstance().mHandler.HiddenLoading();
            GGMethod.getInstance().mHandler.ToastMsg("Không thể  kết nối đến hệ thống.Hãy thử lại!!!");
            GGMethod.getInstance().isLoading = false;
            GGMethod.getInstance().mHandler = null;
        }
    }
}

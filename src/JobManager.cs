/*
 * Provides one shared component on demand: the getter returns the stored instance, else one found
 * in the scene, else a new GameObject with the component added.
 */
using UnityEngine;
public class JobManager : MonoBehaviour {
  private static JobManager _instance = null;
  public static JobManager instance {
    get {
      if (! _instance) {
        _instance = FindObjectOfType(typeof(JobManager)) as JobManager;
        if (! _instance) {
          GameObject obj = new GameObject("JobManager");
          _instance = obj.AddComponent<JobManager>();
        }
      }
      return _instance;
    }
  }

  void OnApplicationQuit() {
    // Cleared on quit so that later access searches again.
    _instance = null;
  }
}

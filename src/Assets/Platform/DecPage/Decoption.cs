using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This adds nothing to DepartmentModel, since Start and Update are empty.
/// </summary>
public class Decoption : DepartmentModel {

    // Use this for initialization
    void Start() {
        

    }

    // Update is called once per frame
    void Update() {

    }
}

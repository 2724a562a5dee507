/*
 * Shows or hides all renderers under a zone by how far the current camera is from it. The zone
 * also stays visible while the main camera's x/z lies inside bounds. Setup happens lazily in the
 * first Update once LevelManager exists. The visible setter only touches renderers when the value
 * actually changes.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/Clipzone")]
public class Clipzone : MonoBehaviour{

    public float _clipDistance;
    /// <summary>
    /// Shared default; each zone copies it into _clipDistance during Initialize, so later changes
    /// reach only zones set up afterwards.
    /// </summary>
    public static float clipDistance = 750;
    public bool visible{
        get {
            return _visible;
        }
        set{
            if(_visible != value){
                SwitchRenderers(renderers, value);
                _visible = value;
            }
        }
    }
    public Rect bounds; // should come from an editor script..

    public bool ini = false;
   
    Component[] renderers;

    public float distance = 0;

    public bool _visible = false;


    public void SwitchRenderers(Component[] array, bool state){

        foreach(Component comp in array)
        {
            if(state)
                ((Renderer)comp).enabled = state;
            else
                ((Renderer)comp).enabled = state;
        }
    }
    public void Initialize(){

        if(StateControl.instance.currentCamera != null)
            distance = Vector3.Distance(transform.position, StateControl.instance.currentCamera.transform.position);

        // Renderers are collected once, so children added after setup are never toggled.
        renderers = GetComponentsInChildren(typeof(Renderer));

        visible = (distance < clipDistance);

        DebugConsole.Log("Zone ini complete: "+this.gameObject.name);

        ini = true;
        // Rect.Contains tests from x up to x + width, so the zone's x/z position becomes the
        // rect's lower corner.
        bounds.x = transform.position.x;
        bounds.y = transform.position.z;
        _clipDistance = clipDistance;
    }
    // Update is called once per frame
    void Update () {
        if(LevelManager.instance == null)
            return;

        if(!ini){
            Initialize();
        }

        if(StateControl.instance.currentCamera != null)
            distance = Vector3.Distance(transform.position, StateControl.instance.currentCamera.transform.position);
        else
        {
            // With no current camera the visibility is left as it was.
            return;
        }

        // Either test is enough: being within _clipDistance or standing inside bounds.
        visible = ((distance < _clipDistance) == true) || bounds.Contains(new Vector2(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.z));
    }
    void OnDrawGizmos(){
        Gizmos.color = Color.yellow;
        Gizmos.DrawIcon(transform.position, "GameObject Icon.png");

        Vector3 pos = new Vector3(bounds.x, 0f, bounds.y);
        Vector3 scale = new Vector3(bounds.width, 0f, bounds.height);

        Gizmos.DrawWireCube(pos,scale);
    }
}

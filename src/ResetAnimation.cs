/*
 * Builds a DragonBones armature on this object at start and switches its animation as the pointer
 * enters, leaves or presses it. A press also switches the activarUno and desactivarUno object
 * groups. The pointer handlers use animacionn, which Start replaces with the built component, so
 * any earlier value is lost.
 */
using UnityEngine;
using DragonBones;
using UnityEngine.EventSystems;


public class ResetAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    private const string normalanimationn = "normal";
    private const string normalanimationnn = "normal";
    public UnityArmatureComponent animacionn;
    public UnityArmatureComponent animacionnn;
    private Armature armature;
    [SerializeField]
    [HideInInspector]
    private UnityDragonBonesData data;

    [HideInInspector]
    public string factory;

    public string OnMouse = "squat";
    public string ExitMouse = "squat";
    public string DoMouse = "squat";
    public bool animar;

    public GameObject[] desactivarUno;
    public GameObject[] activarUno;

    public GameObject[] desactivarDos;
    public GameObject[] activarDos;

    public float contador;

    private bool sas;


    void Start()
    {
        UnityFactory.factory.autoSearch = true;

        UnityFactory.factory.LoadData(data);

        // The first argument names the armature to build, taken here from the factory string, and
        // data must already be loaded for it to be found.
        animacionn = UnityFactory.factory.BuildArmatureComponent(factory, null, null, null, gameObject);
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        animacionn.animation.Play(OnMouse);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        animacionn.animation.Play(ExitMouse);
    }
    public void OnPointerDown(PointerEventData pointerEventData)
    {
        // A press plays the exit animation, then switches the groups; an object in both arrays
        // ends up inactive because deactivation runs second.
        animacionn.animation.Play(ExitMouse);
        foreach (GameObject obj in activarUno)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in desactivarUno)
        {
            obj.SetActive(false);
        }
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using DragonBones;

/// <summary>
/// Menu controller that reflects capture progress in character animations, prizes and the special
/// level star.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GameObject progressPrefab;

    // [0]: First State, [1]: Second State
    [System.Serializable]
    public class MenuCharacter
    {
        // I use this as a reference when make changes on the inspector
        public string charactersName;

        // My Main character animation
        public UnityArmatureComponent charaterShow;

        // the states are going to show the specific animation from this character
        public string[] characterShowStates; // Panels Animation State name

        //Animacion de retroalimentacion
        public ResetAnimation resetAnimacion0;
        public string[] resets0;

        public UnityArmatureComponent selectionCharaterShow;
        public string[] selectionCharaterShowStates;

        //Animacion de retroalimentacion aleatoria
        public ResetAnimation resetAnimacion1;
        public string[] resets1;
                

        // the prize that this character gonna give you if you caught it
        public GameObject prize;
    }
    [Header("Show Captured Entities")]

    // Flexible Array for any Entity
    public MenuCharacter[] menuCharacters;

    public Transform[] beforeLevel; // to locate future potition after checking if all levels are open

    public GameObject specialLevel; // La estrella que da acceso al nivel extra
    private bool specialLevelUnlocked;

    // Start is called before the first frame update
    void Start()
    {
        // Only the first menu load creates the persistent progress object; later loads reuse it
        // and refresh directly.
        if (!GameObject.FindGameObjectWithTag("Progress")) // Si No hay ningún game object con el tag progreso
        {
            // Cargamos el prefab y lo dejamo inmortal
            DontDestroyOnLoad(Instantiate(progressPrefab));
        }

        else {
            RefreshProgress();
        }
        
    }

    /// <summary>
    /// Called from Progress.Start on first load, and from Start here on later loads.
    /// </summary>
    public void RefreshProgress()
    {
        // usamos esta varible temporal y si no se cumplen con todas las condiciones, el nuevo estado falso persiste.
        specialLevelUnlocked = true;
        // Loops over menuCharacters, so entitiesCaptured and entitiesCapturedSpoted must be at
        // least as long as menuCharacters.
        for (int i = 0; i < menuCharacters.Length; i++)
        {
            // Estamos usado una constante «i» para cambiar los estados de cada tipo de personaje si es que se atraparon
            if (Progress.progress.entitiesCaptured[i] && i<3) // primero se chequea si es verdadero, entonces accion, segundo descarta al peresa
            {
                print("Unlock");
                menuCharacters[i].prize.SetActive(true);
                // First menu visit after a capture plays the [1] states; the flag set below makes
                // every later visit play the [0] states.
                if (!Progress.progress.entitiesCapturedSpoted[i]) { // CAMBIOPERSONAJEPRINCIPAL
                    menuCharacters[i].charaterShow.animation.Play(menuCharacters[i].characterShowStates[1], 1); // FirstState
                    menuCharacters[i].selectionCharaterShow.animation.Play(menuCharacters[i].selectionCharaterShowStates[1], 1); // FirstState

                    // resets0 needs at least four entries and resets1 at least two for captured
                    // characters.
                    menuCharacters[i].resetAnimacion0.OnMouse = menuCharacters[i].resets0[2]; // salto de alegria
                    menuCharacters[i].resetAnimacion0.ExitMouse = menuCharacters[i].resets0[3]; // lamida de labios

                    menuCharacters[i].resetAnimacion1.OnMouse = menuCharacters[i].resets1[0]; // animacion de excitacion
                    menuCharacters[i].resetAnimacion1.ExitMouse = menuCharacters[i].resets1[1]; // molestia

                    // The flag lives on the persistent object, so it survives scene loads.
                    Progress.progress.entitiesCapturedSpoted[i] = true; //Para que no se vuelva a cambiar al siguiente abrir del menu principal y vuelva el nuevo apto
                }
                else { // Si visto!
                    menuCharacters[i].charaterShow.animation.Play(menuCharacters[i].characterShowStates[0], 1); // SecondState normal
                    menuCharacters[i].selectionCharaterShow.animation.Play(menuCharacters[i].selectionCharaterShowStates[0], 1); // SecondState

                    menuCharacters[i].resetAnimacion0.OnMouse = menuCharacters[i].resets0[0]; // hola
                    menuCharacters[i].resetAnimacion0.ExitMouse = menuCharacters[i].resets0[1]; // chao

                    menuCharacters[i].resetAnimacion1.OnMouse = menuCharacters[i].resets1[0]; // animacion de excitacion
                    menuCharacters[i].resetAnimacion1.ExitMouse = menuCharacters[i].resets1[1]; // molestia

                }
            }

            else {
                // Only indexes 1 and 2 decide the unlock; index 0 being uncaptured does not block
                // it.
                if (i > 0 && i < 3)
                    specialLevelUnlocked = false; // no prenden si estan apagados
            }
        }

        // Hide the selection characters

        for (int i = 0; i < menuCharacters.Length; i++)
        {

            // Runs for every character, captured or not, so the selection views never stay
            // visible.
            menuCharacters[i].selectionCharaterShow.gameObject.SetActive(false);
        }

        // Locating the star to enter to the special level in the position More Centered

        if (specialLevelUnlocked) {
            // cambiando la posicion, lugar donde estaba la estrella.
            for (int i = 0; i < beforeLevel.Length; i++)
            {
                // Every beforeLevel transform gets the same local position.
                beforeLevel[i].localPosition = new Vector3(-132,-108,0);
            }


            specialLevel.SetActive(true);
        }

    }

    /// <summary>
    /// valor is a build index from the scene list.
    /// </summary>
    public void ChangeScene(int valor) {
        SceneManager.LoadScene(valor);
    }
}

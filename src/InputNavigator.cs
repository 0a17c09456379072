/*
 * Adds keyboard shortcuts to uGUI forms: Tab moves focus from the selected control to a
 * neighbouring InputField, and Return presses the object named LoginBtn. The EventSystem is cached
 * once in Start, so one must exist before this component starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour
{

    private EventSystem system;
    // Use this for initialization
    void Start()
    {
        system = EventSystem.current;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null && system.currentSelectedGameObject.GetComponent<Selectable>() != null)
        {
            // The neighbour below is preferred; the one above is used only when the one below has
            // no InputField, so Tab on the last field moves back up.
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            Selectable previous = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp();

            if (next != null && next.GetComponent<InputField>() != null)
            {
                // The simulated click activates the field for typing before the EventSystem
                // selection moves to it.
                next.GetComponent<InputField>().OnPointerClick(new PointerEventData(system));
                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
            else if (previous != null && previous.GetComponent<InputField>() != null)
            {
                previous.GetComponent<InputField>().OnPointerClick(new PointerEventData(system));
                system.SetSelectedGameObject(previous.gameObject, new BaseEventData(system));
            }
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            GameObject loginObject = GameObject.Find("LoginBtn");
            Button login = loginObject != null ? loginObject.GetComponent<Button>() : null;
            if (login != null)
            {
                login.onClick.Invoke();
            }
        }
    }
}

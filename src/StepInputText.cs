/*
 * Runs one row of a step list: a text field, an OK/Cancel button and five phase buttons for one
 * Step. SetStep must be called before Start, because Start reads the step's text and phase. Edits
 * and phase picks are written into the Step and reported by row index through the static
 * DoSaveStep event. Cancel raises DoDeleteStep.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using l10n;

public class StepInputText : MonoBehaviour
{
    public UnityEngine.UI.Text StepId;
    public InputField Input;
    public Button Phase0Bttn, Phase1Bttn, Phase2Bttn, Phase3Bttn, Phase4Bttn;
    public Button OkCancel;
    public Sprite OK;
    public Sprite Cancel;
    public Sprite Empty;

    int myIndex;
    Step step;
    List<UnityEngine.UI.Button> PhaseButtonList; 
    PhaseConfig phaseConfig;
    
    void Awake()
    {
        // Click handlers are added at runtime. InputTextBttnClicked finds this component through
        // GetComponentInParent, so OkCancel must sit under this object.
        OkCancel.gameObject.AddComponent<InputTextBttnClicked>();
        Input.gameObject.AddComponent<InputTextFieldClicked>();
        PhaseButtonList = new List<UnityEngine.UI.Button> { Phase0Bttn, Phase1Bttn, Phase2Bttn, Phase3Bttn, Phase4Bttn };
        StepId.color = UIConfig.Instance.AlternativeColour;
    }

    void OnEnable()
    {
        // Subscribing only while enabled keeps disabled rows from reacting to field clicks in
        // other rows.
        InputTextFieldClicked.DoEditStep += EditStep;
    }

    void OnDisable()
    {
        InputTextFieldClicked.DoEditStep -= EditStep;
    }

    void Start()
    {
        SetOkCancel(step.StepText);

        Input.onValueChanged.AddListener((string value) => 
        {
            SetOkCancel(value);
        }); 

        Input.onEndEdit.AddListener((string value) => 
        {
            // Clearing the field and leaving it saves nothing, so the stored text stays as it was.
            if (value != string.Empty)
            {
                step.StepText = value;
                DoSaveStep(myIndex, step);
                SetPhaseSelection();
                SetOkCancel(value);
            }
        });

        for (var i = 0; i < PhaseButtonList.Count; i++)
        {
            // Copies the index on each pass so each closure keeps its own value; capturing i would
            // give every button the final value 5.
            var bttn = i;
            PhaseButtonList[bttn].onClick.AddListener(() => 
                {
                    PhaseClick(bttn);
                });
        }

        // Phase -1 means no phase is chosen; phaseConfig stays null and the field keeps its
        // colour.
        if (step.Phase != -1)
        {
            phaseConfig = PhaseConfigGroup.PhaseList[step.Phase];
        }
        
        SetPhaseSelection();
    }

    void PhaseClick(int i)
    {
        phaseConfig = PhaseConfigGroup.PhaseList[i];
        step.Phase = i;
        DoSaveStep(myIndex, step);
        SetPhaseSelection();
    }

    void SetOkCancel(string value)
    {
        // OK for nonblank step (regardless of editability),
        // Cancel for nonblank step when not editable, otherwise
        // Empty
        Sprite s = OK;
        // Example: saved text "Mix" with the field locked gives Cancel, typing "Mixx" gives OK,
        // and an empty field gives Empty, which disables OK and all phase buttons.
        if (string.IsNullOrEmpty(value))
        {
            s = Empty;
        }
        else if (value == step.StepText && !Input.interactable)
        {
            s = Cancel;
        }

        OkCancel.GetComponent<Image>().sprite = s;
        OkCancel.interactable = (s != Empty);
        foreach(var b in PhaseButtonList)
        {
            b.interactable = (s != Empty);
        }
    }

    void BttnClicked(GameObject go)
    {
        Sprite s = go.GetComponent<Image>().sprite;
        // Compares sprite references, so the button's current image is its state: OK locks the row
        // and Cancel deletes it.
        if (s == OK) 
        {
            // Now Cancel
            OkCancel.GetComponent<Image>().sprite = Cancel;
			Input.interactable = false;
        }
        else if (s == Cancel)
        {
            DoDeleteStep(myIndex);
        }
    }

// Used to communicate with controller
    public delegate void InputTextEventHandler(int idx, Step step);
    public static event InputTextEventHandler DoSaveStep;

    public delegate void InputTextDeleteHandler(int idx);
    public static event InputTextDeleteHandler DoDeleteStep;

    public void SetStep(int i, Step s)
    {
        myIndex = i;
        step = s;
        // The label is one-based: index 0 shows the translated step word followed by " 1:".
        StepId.text = l10n.Translator.GetTranslatedString("txt_step") + " " + (myIndex + 1) + ":";
        Input.text = step.StepText;
    }

    /// <summary>
    /// Runs on every enabled row for each field click. Only the row whose direct child was pressed
    /// unlocks, with a white background and black text; the others lock.
    /// </summary>
    void EditStep(PointerEventData eventData)
    {
        // Check this object was clicked
        if (eventData.pointerPress.transform.parent.gameObject == gameObject)
        {
            // Edit in progress - blank Cancel and make editable
            OkCancel.GetComponent<Image>().sprite = Empty;
            Input.interactable = true;
            Input.GetComponent<Image>().color = Color.white;
            Input.textComponent.color = Color.black;
        }
        else
        {
            Input.interactable = false;
        }
        SetOkCancel(step.StepText);
    }

    void SetPhaseSelection()
    {
        if (phaseConfig != null)
        {
            Input.GetComponent<Image>().color = phaseConfig.Colour;
            Input.textComponent.color = Color.white;
        }

        var c = ColorBlock.defaultColorBlock;
        c.highlightedColor = Color.grey;
        c.disabledColor = Color.white;
        // Expects PhaseList to hold at least five entries, one per button. Each button shows its
        // phase colour, and white when disabled.
        for (var i = 0; i < PhaseButtonList.Count; i++)
        {
            c.normalColor = PhaseConfigGroup.PhaseList[i].Colour;
            c.pressedColor = PhaseConfigGroup.PhaseList[i].Colour;
            PhaseButtonList[i].colors = c;
        }
    }

// Used to propagate UI events back to parent
    class InputTextBttnClicked : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            GetComponentInParent<StepInputText>().BttnClicked(gameObject);
        }
    }

    class InputTextFieldClicked : MonoBehaviour, IPointerClickHandler
    {
        public delegate void InputTextEventHandler(PointerEventData eventData);
        public static event InputTextEventHandler DoEditStep;

        public void OnPointerClick(PointerEventData eventData)
        {
            DoEditStep(eventData);
        }
    }

}

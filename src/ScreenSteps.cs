/*
 * Displays the steps of the selected priority of the shared pathway as a column of input rows: one
 * read-only row per saved step, plus one empty row at the end for a new step. OnEnable fills the
 * header from ScreenBase.pathway and ScreenBase.priorityIndex, builds the rows and subscribes to
 * the static save and delete events of StepInputText. SaveStep either updates an existing step or
 * stores a new one and appends another empty row. DeleteStep rebuilds every row. OnDisable
 * destroys the rows and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using l10n;

public class ScreenSteps : ScreenBase {
    #region INSPECTOR

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance of this screen.
    /// </summary>
    public static ScreenSteps Instance;
    public DomainTextIcon DomainIcon;
    public TopicIcon TopicIcon;
    public GameObject StepsContent;
    public GameObject InputStepTextPrefab;
    public Text IssueText;

    public Sprite TopicSprite;

    #endregion

    #region VARIABLES

    /// <summary>
    /// The row created most recently, which is always the trailing empty row. SaveStep copies its
    /// name onto a newly stored step.
    /// </summary>
    private GameObject inputField;
    /// <summary>
    /// Every row created since the last enable. Kept so that DeleteStep and OnDisable can destroy
    /// all of them.
    /// </summary>
    private List<GameObject> inputFields;

    #endregion

    #region OVERRIDES

    protected override void Awake () {
        base.Awake ();
        Instance = this;
        ShowPlayerPicture (true);

        BackBttn.onClick.AddListener (delegate {
            SwitchViews (Controller.Instance.ScreenTopicSummary);
        });
        NextBttn.onClick.AddListener (delegate {
            SwitchViews (Controller.Instance.ScreenRoadmap);
        });
    }

    protected override void OnEnable () {
        base.OnEnable ();
        inputFields = new List<GameObject> ();
        StepInputText.DoSaveStep += SaveStep;
        StepInputText.DoDeleteStep += DeleteStep;

        // The domain is re-read from the pathway's PathwayIndex, so the header and every
        // Controller call below use the domain that owns this pathway.
        ScreenBase.DomainItem = DomainConfigGroup.DomainList [ScreenBase.pathway.PathwayIndex];
        DomainIcon.DomainItem = ScreenBase.DomainItem;

        var t = ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].PriorityName;
        TopicIcon.DomainItem = ScreenBase.DomainItem;
        TopicIcon.PriorityIndex = ScreenBase.priorityIndex;
        TopicIcon.TopicText.text = Translator.GetTranslatedString (t);

        IssueText.text = Translator.GetTranslatedString (ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].PriorityDescription);

        AddSteps ();
    }

    #region ADD, SAVE, DELETE STEPS

    /// <summary>
    /// Creates one row per existing step, then one empty row at index Count. For example, two saved
    /// steps give rows 0 and 1 with text and an empty row 2. With no steps, index stays 0 and only
    /// the empty row is made.
    /// </summary>
    public void AddSteps () {
        int index = 0;
        if (ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].Steps.Count > 0) {
            for (index = 0; index < ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].Steps.Count; index++) {
                AddStep (index);
            }
        }

        AddStep (index);
    }
    void AddStep (int idx) {
        inputField = Instantiate (InputStepTextPrefab, StepsContent.transform, false);
        // The name combines the priority name and the row index, for example "PriorityName_2".
        inputField.name = ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].PriorityName + "_" + idx;
        inputFields.Add (inputField);

        StepInputText site = inputField.GetComponent<StepInputText> ();
        ((Text) site.Input.placeholder).text = Translator.GetTranslatedString ("txt_step_prompt");

        Step s;
        // An index below the step count means a saved step, shown read-only. A higher index gets a
        // fresh Step that carries the priority name.
        if (ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].Steps.Count > idx) {
            s = ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].Steps [idx];
            site.Input.text = s.StepText;
            site.Input.interactable = false;
        } else {
            s = new Step (ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].PriorityName);
        }

        site.SetStep (idx, s);
    }
    /// <summary>
    /// An index below the step count means an already stored step, so it is updated in place and
    /// the last row is made editable again. Otherwise the step takes the trailing row's name, is
    /// added through Controller, and a new empty row is created at idx + 1.
    /// </summary>
    void SaveStep (int idx, Step step) {
        if (ScreenBase.pathway.Priorities [ScreenBase.priorityIndex].Steps.Count > idx) {
            Controller.UpdateStepData (ScreenBase.DomainItem.DomainName, ScreenBase.priorityIndex, step, idx);
            inputFields [inputFields.Count - 1].GetComponent<StepInputText> ().Input.interactable = true;
        } else {
            step.name = inputField.name;
            Controller.AddStepData (ScreenBase.DomainItem.DomainName, ScreenBase.priorityIndex, step);
            AddStep (++idx);
        }
    }
    /// <summary>
    /// Every row is destroyed and rebuilt after the removal, so row names and indices line up with
    /// the shifted step list again.
    /// </summary>
    void DeleteStep (int idx) {
        Controller.RemoveStepData (ScreenBase.DomainItem.DomainName, ScreenBase.priorityIndex, idx);

        foreach (GameObject g in inputFields) {
            Destroy (g);
        }
        inputFields = new List<GameObject> ();

        AddSteps ();
    }

    #endregion

    /// <summary>
    /// The static handlers are removed here, so a save or delete raised while this screen is
    /// inactive does not reach it.
    /// </summary>
    protected override void OnDisable () {
        base.OnDisable ();

        foreach (GameObject g in inputFields) {
            Destroy (g);
        }
        StepInputText.DoSaveStep -= SaveStep;
        StepInputText.DoDeleteStep -= DeleteStep;
    }

    #endregion

    #region EVENT HANDLERS

    /// <summary>
    /// The info panel needs at least three Text children, which are filled in hierarchy order.
    /// </summary>
    public void ShowHelp () {
        PanelShow ();
        Text[] t = InfoPanel.GetComponentsInChildren<Text> ();
        t [0].text = Translator.GetTranslatedString ("txt_steps_0");
        t [1].text = Translator.GetTranslatedString ("txt_steps_1");
        t [2].text = Translator.GetTranslatedString ("txt_steps_2");
    }
    #endregion
}

/*
 * Checks the Translator and Language rules without the game loop, and Controller's pathway,
 * priority and step rules across a restart. The label test works on a shared static map, so it
 * clears that map before and after its run.
 */
using System.Collections.Generic;
using l10n;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : Game
{
    [Fact]
    public void TranslationsFallBackToEnglishAndUnknownKeysComeBackAsThemselves()
    {
        Translator.LoadTranslations();
        Assert.True(Translator.TranslationsLoaded);
        Assert.Equal("Začít", Translator.GetLocalString(Language.AppLanguage.cs, "txt_start"));
        // In Czech, app_title comes back as "Pathways"; a key with no entry comes back as the key
        // itself.
        Assert.Equal("Pathways", Translator.GetLocalString(Language.AppLanguage.cs, "app_title"));
        Assert.Equal("no_such_key", Translator.GetLocalString(Language.AppLanguage.nl, "no_such_key"));
    }

    [Fact]
    public void LabelsAreMappedByNameAndFollowTheActiveLanguage()
    {
        Translator.LoadTranslations();
        // Cleared so that only labels built here are in the map.
        Translator.ID2Text.Clear();
        var root = new GameObject("root");
        Text Label(string name, string text)
        {
            var go = new GameObject(name);
            go.transform.SetParent(root.transform);
            var t = go.AddComponent<Text>();
            t.text = text;
            return t;
        }
        Text start = Label("txt_start", "txt_start"), again = Label("txt_start", "txt_start");
        // Two labels named txt_start map under one key, in creation order; the labels named
        // _txt_start, common_start and txt_no are all left out, as the single key confirms.
        Text hidden = Label("_txt_start", "x"), common = Label("common_start", "x"), runtime = Label("txt_no", "set_at_runtime");
        Translator.GenerateID2TextMapping(root);
        Assert.Equal(new[] { start, again }, Translator.ID2Text["txt_start"]);
        Assert.Single(Translator.ID2Text);

        // Setting the language stores its code in PlayerPrefs and retranslates the mapped labels;
        // the unmapped ones keep their text.
        Language.ActiveLanguage = Language.AppLanguage.tr;
        Assert.Equal("tr", PlayerPrefs.GetString("ActiveLanguage"));
        Assert.Equal(Language.AppLanguage.tr, Language.ActiveLanguage);
        Assert.Equal("Başla", start.text);
        Assert.Equal("Başla", again.text);
        Assert.Equal("x", hidden.text);
        Assert.Equal("x", common.text);
        Assert.Equal("set_at_runtime", runtime.text);
        // The map is static, so it is emptied again to keep these labels out of later tests.
        Object.DestroyImmediate(root);
        Translator.ID2Text.Clear();
    }

    [Fact]
    public void ControllerRulesAreSavedAndReadBackAtTheNextStart()
    {
        Start();
        var family = Controller.GetOrInitPathway(PathwayEnum.Family);
        // A second call returns the same pathway object instead of a new one.
        Assert.Same(family, Controller.GetOrInitPathway(PathwayEnum.Family));
        Assert.Equal("family", family.L10nName);
        Controller.GetOrInitPathway(PathwayEnum.Health);
        Controller.GetOrInitPathway(PathwayEnum.Finance);
        Controller.SetPathwayComplete(PathwayEnum.Finance);
        Controller.SetPathwayComplete(PathwayEnum.Health);
        // Initialised as Family, Health, Finance; after Finance and then Health are completed the
        // list reads Finance, Health, Family.
        var order = Controller.PlayerData.SavedPathways.ConvertAll(p => p.PathwayName);
        Assert.Equal(new List<PathwayEnum> { PathwayEnum.Finance, PathwayEnum.Health, PathwayEnum.Family }, order);
        Assert.True(Controller.IsPathwayComplete(PathwayEnum.Health));
        Assert.False(Controller.IsPathwayComplete(PathwayEnum.Family));
        // Morals was never initialised and counts as not complete.
        Assert.False(Controller.IsPathwayComplete(PathwayEnum.Morals));

        var topic = new Priority(0, "family_contact", "family_contact_desc");
        Controller.AddPriority(PathwayEnum.Family, topic);
        // Adding the same priority twice leaves one entry.
        Controller.AddPriority(PathwayEnum.Family, topic);
        Controller.UpdatePriorityState(PathwayEnum.Family, "family_contact", true);
        Controller.AddStepData(PathwayEnum.Family, 0, new Step("family_contact") { StepText = "one" });
        // Steps one, two and three are added; index 1 is replaced by TWO and index 0 is removed,
        // leaving TWO then three, with phase 2 kept.
        Controller.AddStepData(PathwayEnum.Family, 0, new Step("family_contact") { StepText = "two" });
        Controller.AddStepData(PathwayEnum.Family, 0, new Step("family_contact") { StepText = "three", Phase = 2 });
        Controller.UpdateStepData(PathwayEnum.Family, 0, new Step("family_contact") { StepText = "TWO" }, 1);
        Controller.RemoveStepData(PathwayEnum.Family, 0, 0);

        // A restart reloads PlayerPrefs, so the asserts below read persisted data, including the
        // pathway order.
        Start();
        var saved = Controller.GetPathway(PathwayEnum.Family);
        Assert.Single(saved.Priorities);
        Assert.True(saved.Priorities[0].Active);
        Assert.Equal(new[] { "TWO", "three" }, saved.Priorities[0].Steps.ConvertAll(s => s.StepText));
        Assert.Equal(2, saved.Priorities[0].Steps[1].Phase);
        Assert.Equal(PathwayEnum.Health, Controller.PlayerData.SavedPathways[1].PathwayName);
    }
}

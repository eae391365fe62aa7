/*
 * Drives the domain summary, topic sorting, topic summary, step and roadmap screens through Game's
 * text commands, and checks both the visible UI and the PlayerData JSON held in PlayerPrefs. Each
 * test begins with StartNamed, so a named player is already on the domain summary. Sort then files
 * or trashes a domain's topics in the order they come up in Draggable. A sorted domain is what
 * unlocks its topic summary, the summary's Next button and the roadmap, so the order of commands
 * inside each test matters. Saved parses the stored JSON on every call, so its asserts see what
 * was persisted, not what a screen holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DomainTests : Game
{
    /// <summary>
    /// Reads the "PlayerData" string from PlayerPrefs and parses it anew each time, then takes the
    /// first saved pathway with that enum value; List.Find gives null when the domain was never
    /// saved.
    /// </summary>
    static Pathway Saved(PathwayEnum domain) =>
        JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).SavedPathways.Find(p => p.PathwayName == domain);

    [Fact]
    public void DomainSummaryLaysOutTheDomainsAndOpensThem()
    {
        StartNamed();
        Assert.Equal(12, Find("DomainRoot").transform.childCount);
        var family = Find("DTI_domain_family");
        // Pins the family tile's place in the layout at local (-200, -200).
        Assert.Equal(-200f, family.transform.localPosition.x);
        Assert.Equal(-200f, family.transform.localPosition.y);
        Assert.Equal("Family", Find<Text>("DTI_domain_family/DomainName").text);
        // Stored colours use a 0–255 scale and UI colours use 0–1, so the green channel is divided
        // by 255 before comparing; a stored g of 255 must read as 1f on the circle.
        Assert.Equal(DomainConfigGroup.DomainList[9].Colour.g / 255f, family.GetComponent<UnityEngine.UI.Extensions.UICircle>().color.g);
        // No Next button exists while no domain is done; it appears once family is sorted further
        // on.
        Assert.Null(Find("ScreenDomainSummary/NextBttn"));
        // The domain icon exists only while the unsorted tile is hovered and goes away on leave.
        Play("hover DTI_domain_family");
        Assert.NotNull(Find("DI_icon_family"));
        Play("leave DTI_domain_family");
        Assert.Null(Find("DI_icon_family"));

        // Back from the summary leads to the intro; after the name is typed again, one Next
        // reaches the summary, and an unsorted tile opens the sorting screen.
        Play("click ScreenDomainSummary/BackBttn");
        Assert.True(ScreenBase.activeView is ScreenIntro);
        Play("type PlayerNameInput Ana", "click ScreenIntro/NextBttn", "click DTI_domain_family");
        Assert.True(ScreenBase.activeView is ScreenTopics);
        Sort("family", true, true, true);
        // Once family is completed, its icon stays without hovering and the summary gains its Next
        // button.
        Play("click ScreenTopicSummary/BackBttn");
        Assert.NotNull(Find("DI_icon_family"));
        Assert.NotNull(Find("ScreenDomainSummary/NextBttn"));
        // A completed domain's tile opens its topic summary instead of the sorting screen.
        Play("click DTI_domain_family");
        Assert.True(ScreenBase.activeView is ScreenTopicSummary);
        Play("click ScreenTopicSummary/BackBttn", "click ScreenDomainSummary/NextBttn");
        Assert.True(ScreenBase.activeView is ScreenRoadmap);
    }

    [Fact]
    public void TopicsAreSortedIntoFileOrTrashAndCompleteTheDomain()
    {
        StartNamed();
        Play("click DTI_domain_health");
        // Before the first click the description shows the domain's sorting prompt; GeneralClick
        // replaces it with the first topic's text.
        Assert.Equal("Sort the topics of Health: keep those that matter to you.", Find<Text>("DomainDescription").text);
        Play("click GeneralClick");
        Assert.Equal("Finding a doctor.", Find<Text>("DomainDescription").text);
        // Hovering the domain tile on the topic screen shows the domain's own description in the
        // same text field.
        Play("hover ScreenTopics/DTI_domain_health");
        Assert.Equal("Body and mind.", Find<Text>("DomainDescription").text);
        // A drop on DomainDescription is neither File nor Trash, so the topic stays in Draggable
        // and nothing is saved.
        Play("leave ScreenTopics/DTI_domain_health", "drag TI_health_doctor DomainDescription");
        Assert.NotNull(Find("Draggable/TI_health_doctor"));
        Assert.Empty(Saved(PathwayEnum.Health).Priorities);

        // Filing saves the topic as an active priority under its name and moves the description on
        // to the next topic.
        Play("drag TI_health_doctor File");
        Assert.Equal("health_doctor", Saved(PathwayEnum.Health).Priorities[0].PriorityName);
        Assert.True(Saved(PathwayEnum.Health).Priorities[0].Active);
        Assert.Equal("Living in a healthy way.", Find<Text>("DomainDescription").text);
        // Clicking Trash, with no drag, discards the current topic; it is still saved, but
        // inactive.
        Play("click Trash");
        Assert.False(Saved(PathwayEnum.Health).Priorities[1].Active);
        // The last item, TI_health_2, is the extra topic labelled "Anything else"; the domain
        // stays incomplete until it too is sorted.
        Assert.Equal("Anything else", Find<Text>("TI_health_2/TopicText").text);
        Assert.False(Saved(PathwayEnum.Health).Completed);
        // Filing the extra topic completes the domain and saves it as topic_additional, so the
        // saved order matches the sorting order: doctor, sleep, additional, with active flags
        // true, false, true.
        Play("click File");
        var health = Saved(PathwayEnum.Health);
        Assert.True(health.Completed);
        Assert.Equal(new[] { "health_doctor", "health_sleep", "topic_additional" }, health.Priorities.Select(p => p.PriorityName));
        Assert.Equal(new[] { true, false, true }, health.Priorities.Select(p => p.Active));
        Assert.True(ScreenBase.activeView is ScreenTopicSummary);
    }

    [Fact]
    public void TopicSummaryShowsTogglesAndOpensTopics()
    {
        StartNamed();
        // Family is sorted as keep, trash, trash, so only the contact topic starts out active.
        Sort("family", true, false, false);
        // The summary lists the topics in sorting order, with the extra topic last as TI_family_2.
        Assert.Equal(new[] { "TI_family_contact", "TI_family_children", "TI_family_2" },
            Find("DomainTopics").transform.Cast<Transform>().Select(t => t.name));
        // The kept topic shows "0" in NumText; the trashed one hides NumText and has a grey image.
        Assert.Equal("0", Find<Text>("TI_family_contact/NumText").text);
        Assert.False(Find<Text>("TI_family_children/NumText").enabled);
        Assert.Equal(Color.grey.r, Find<Image>("TI_family_children").color.r);

        // TopicInfo shows the hovered topic's or domain's text and is emptied when the pointer
        // leaves.
        Play("hover TI_family_contact");
        Assert.Equal("Getting back in touch.", Find<Text>("TopicInfo").text);
        Play("leave TI_family_contact", "hover ScreenTopicSummary/DTI_domain_family");
        Assert.Equal("The people closest to you.", Find<Text>("TopicInfo").text);
        Play("leave ScreenTopicSummary/DTI_domain_family");
        Assert.Equal("", Find<Text>("TopicInfo").text);

        // Clicking an inactive topic stays on the summary; the contact topic's disable control
        // then saves it as inactive.
        Play("click TI_family_children", "click TI_family_contact/disable");
        Assert.True(ScreenBase.activeView is ScreenTopicSummary);
        Assert.False(Saved(PathwayEnum.Family).Priorities[0].Active);
        Play("click DI_icon_family");
        // With every family topic now off, Next is not interactable; turning children back on
        // saves it active and enables Next again.
        Assert.False(Find<Button>("ScreenTopicSummary/NextBttn").interactable);
        Play("click TI_family_children/disable", "click DI_icon_family");
        Assert.True(Saved(PathwayEnum.Family).Priorities[1].Active);
        Assert.True(Find<Button>("ScreenTopicSummary/NextBttn").interactable);

        Play("click ScreenTopicSummary/BackBttn");
        // After health is sorted the summary shows health's topics; the family icon switches it
        // back to family's list.
        Sort("health", true, true, true);
        Assert.Equal("TI_health_doctor", Find("DomainTopics").transform.GetChild(0).name);
        Play("click DI_icon_family");
        Assert.Equal("TI_family_contact", Find("DomainTopics").transform.GetChild(0).name);
        // An active topic opens the step screen with that topic's title.
        Play("click TI_family_children");
        Assert.True(ScreenBase.activeView is ScreenSteps);
        Assert.Equal("Children", Find<Text>("ScreenSteps/TopicText").text);
    }

    [Fact]
    public void StepsAreTypedPhasedLockedEditedAndDeleted()
    {
        StartNamed();
        // Step rows are named after the priority plus a row index, starting at family_contact_0.
        Sort("family", true, true, true);
        Play("click TI_family_contact");
        Assert.Equal("Family", Find<Text>("ScreenSteps/DomainName").text);
        Assert.Equal("Getting back in touch.", Find<Text>("IssueText").text);
        Assert.Equal("Type a step", Find<Text>("family_contact_0/Input/Placeholder").text);

        // Input of whitespace only saves no step and leaves the OK and phase buttons disabled.
        Play("type family_contact_0/Input  ");
        Assert.Empty(Saved(PathwayEnum.Family).Priorities[0].Steps);
        Assert.False(Find<Button>("family_contact_0/OkCancel").interactable);
        Assert.False(Find<Button>("family_contact_0/Phase0Bttn").interactable);
        // Typing in row 0 saves a step, Phase3Bttn gives it phase 3 and tints its input with
        // PhaseList[3]'s colour, typing in row 1 saves a second step, and an empty row 2 appears
        // after the filled rows.
        Play("type family_contact_0/Input Call my sister", "click family_contact_0/Phase3Bttn", "type family_contact_1/Input Write a letter");
        var steps = Saved(PathwayEnum.Family).Priorities[0].Steps;
        Assert.Equal(new[] { "Call my sister", "Write a letter" }, steps.Select(s => s.StepText));
        Assert.Equal(3, steps[0].Phase);
        Assert.Equal(PhaseConfigGroup.PhaseList[3].Colour.r / 255f, Find<Image>("family_contact_0/Input").color.r);
        Assert.NotNull(Find("family_contact_2"));

        // OK locks the row's input; clicking the input unlocks it, and retyping replaces step 0's
        // text instead of adding a step.
        Play("click family_contact_0/OkCancel");
        Assert.False(Find<InputField>("family_contact_0/Input").interactable);
        Play("click family_contact_0/Input", "type family_contact_0/Input Call my brother");
        Assert.Equal("Call my brother", Saved(PathwayEnum.Family).Priorities[0].Steps[0].StepText);
        // The first click locks the edited row and the second click, on a locked row, deletes its
        // step.
        Play("click family_contact_0/OkCancel", "click family_contact_0/OkCancel");
        Assert.Equal(new[] { "Write a letter" }, Saved(PathwayEnum.Family).Priorities[0].Steps.Select(s => s.StepText));
        // After the delete the rows shift up: row 0 shows the remaining step, row 1 is blank and
        // row 2 is gone.
        Assert.Equal("Write a letter", Find<InputField>("family_contact_0/Input").text);
        Assert.Equal("", Find<InputField>("family_contact_1/Input").text);
        Assert.Null(Find("family_contact_2"));
    }

    [Fact]
    public void RoadmapSortsStepsByPhaseAndOpensThem()
    {
        StartNamed();
        Sort("family", true, true, true);
        Play("click ScreenTopicSummary/BackBttn");
        Sort("health", true, true, true);
        // Steps are added straight through Controller, so the roadmap is fed without typing; the
        // step for B is given no phase.
        Controller.AddStepData(PathwayEnum.Family, 0, new Step("family_contact") { name = "A", StepText = "Call", Phase = 2 });
        Controller.AddStepData(PathwayEnum.Family, 1, new Step("family_children") { name = "B", StepText = "Visit" });
        Controller.AddStepData(PathwayEnum.Health, 0, new Step("health_doctor") { name = "C", StepText = "Book", Phase = 0 });
        ((ScreenRoadmap)Controller.Instance.ScreenRoadmap).StepContentList.transform.localPosition = new Vector2(0, -300);
        Play("click ScreenTopicSummary/NextBttn");
        // The roadmap lists the phaseless B first, then C at phase 0, then A at phase 2.
        Assert.Equal(new[] { "B", "C", "A" }, Find("StepContentList").transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal(0f, Find("A").transform.localPosition.y);
        Assert.Equal("Call", Find<Text>("A/StepText").text);
        // Each entry shows its step text, its topic's title and its phase colour on a 0–1 scale.
        Assert.Equal("Contact", Find<Text>("A/TopicText").text);
        Assert.Equal(PhaseConfigGroup.PhaseList[2].Colour.b / 255f, Find<Image>("A").color.b);
        // Family and health are both completed, and DomainChoices holds two children.
        Assert.Equal(2, Find("DomainChoices").transform.childCount);

        // Clicking a roadmap entry opens the step screen with that step in row 0.
        Play("click A");
        Assert.True(ScreenBase.activeView is ScreenSteps);
        Assert.Equal("Call", Find<InputField>("family_contact_0/Input").text);
        Play("click ScreenSteps/NextBttn", "click DI_icon_health");
        Assert.True(ScreenBase.activeView is ScreenTopicSummary);
        Assert.Equal("TI_health_doctor", Find("DomainTopics").transform.GetChild(0).name);
        // Back from the roadmap returns to the topic summary.
        Play("click ScreenTopicSummary/NextBttn", "click ScreenRoadmap/BackBttn");
        Assert.True(ScreenBase.activeView is ScreenTopicSummary);
    }
}

/*
 * Builds a roadmap over two completed domains, with steps added through Controller, then saves it
 * as a PDF through the native Save As dialog. The command-line tools pdfimages and pdftotext read
 * the file back, and the asserts compare offsets in the text to check what the report shows and in
 * what order.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ReportTests : Game
{
    [Fact]
    public void RoadmapIsSavedAsAPdfReport()
    {
        StartNamed("Ana Novak");
        Sort("family", true, false, true);
        Play("click ScreenTopicSummary/BackBttn");
        Sort("health", true, true, true);
        Controller.AddStepData(PathwayEnum.Family, 0, new Step("family_contact") { StepText = "Call my sister", Phase = 0 });
        // Children was trashed while sorting, so this step belongs to an inactive topic and must
        // stay out of the report.
        Controller.AddStepData(PathwayEnum.Family, 1, new Step("family_children") { StepText = "Hidden step", Phase = 0 });
        Controller.AddStepData(PathwayEnum.Health, 1, new Step("health_sleep") { StepText = "Go to bed early", Phase = 3 });
        Controller.AddStepData(PathwayEnum.Health, 0, new Step("health_doctor") { StepText = "Find a doctor" });
        Play("click ScreenTopicSummary/NextBttn");

        string pdf = Path.Combine(Dir, "roadmap.pdf");
        // Escape cancels the save, and no PDF is written.
        AnswerDialog("Save As", null, () => Play("click PDFBttn"));
        Assert.Empty(Directory.GetFiles(Dir, "*.pdf"));

        AnswerDialog("Save As", pdf, () => Play("click PDFBttn"));
        var images = Process.Start(new ProcessStartInfo("pdfimages", "-list " + pdf) { UseShellExecute = false, RedirectStandardOutput = true })
            .StandardOutput.ReadToEnd();
        // The image list must hold an entry sized 64 by 64.
        Assert.Contains(" 64    64 ", images);
        var text = Process.Start(new ProcessStartInfo("pdftotext", "-layout " + pdf + " -") { UseShellExecute = false, RedirectStandardOutput = true })
            .StandardOutput.ReadToEnd();
        // Returns the offset of a string and fails with the whole text when the string is absent,
        // so each ordering check also proves that both strings exist.
        int Where(string s) { int i = text.IndexOf(s); Assert.True(i >= 0, s + " is not in\n" + text); return i; }
        Assert.True(Where("Ana Novak") < Where("About this report"));
        Assert.True(Where("No phase yet") < Where("Find a doctor"));
        Assert.True(Where("Find a doctor") < Where("Preparation"));
        Assert.True(Where("Preparation") < Where("Call my sister"));
        Assert.True(Where("Call my sister") < Where("The first 48 hours"));
        Assert.True(Where("The first year") < Where("Go to bed early"));
        Assert.True(Where("Go to bed early") < Where("The future"));
        Assert.True(Where("Family") < Where("Contact"));
        Where("Sleep and food");
        // Splitting on a string gives one more piece than it has matches, so "empty phase" must
        // appear exactly three times.
        Assert.Equal(3, text.Split(new[] { "empty phase" }, StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("Hidden step", text);
    }
}

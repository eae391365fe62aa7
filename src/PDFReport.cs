using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using UnityEngine;

/// <summary>  
/// This class acts as a PDF builder. Using MigraDoc explained further here http://www.pdfsharp.net/wiki/MigraDoc.ashx
/// The coding of this class was adapted to the actual needs of the game's content.
/// Core elements of the original code structure are the same, with some modifications.
/// </summary>  
public static class PDFReport
{
    private static DateTime timestamp;
    ///<summary>
    /// Here we build the PDF pathway report from script; first by defining it, then creating it, rendering it, and finally verifying what the user wants to do with it: save or cancel.
    /// </summary>
    public static void Build()
    {
        timestamp = DateTime.Now;
        var fileName = "Pathways_" + Controller.PlayerData.PlayerName + "_" + timestamp.ToString("yyyy-MM-dd_HH-mm-ss");
        //Instantiate the PDF renderer
        PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
        //Create, Defines & Renders the document
        CreateDocument(renderer);
        renderer.RenderDocument();

        //Finally, convert to PDF
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.FileName = fileName;
        saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        saveFileDialog.RestoreDirectory = true;
        saveFileDialog.AddExtension = true;
        saveFileDialog.Filter = "PDF file|*.pdf";
        saveFileDialog.DefaultExt = ".pdf";
        saveFileDialog.CheckFileExists = false;
        DialogResult result = saveFileDialog.ShowDialog();
        if (result == DialogResult.OK)
        {
            // Save the document...
            renderer.PdfDocument.Save(saveFileDialog.FileName);
            //After save we open the saved file
            Process.Start(saveFileDialog.FileName);
        }
        else
        {
            renderer.PdfDocument.Close();
        }
    }

    ///<summary>
    /// Define style related items
    /// </summary>
    private static void DefineStyles(Document document)
    {
        // Get the predefined style Normal.
        Style style = document.Styles["Normal"];
        // Because all styles are derived from Normal, the next line changes the default font for the entire document..
        style.Font.Name = "Verdana";
        style.Font.Size = 12;
        style.ParagraphFormat.SpaceAfter = 6;

        // Heading1 to Heading3 are predefined styles with hierarchical relations to Normal, Heading1 styles will be used to mark a change in topic domains.
        style = document.Styles["Header"];
        style.Font.Size = 32;
        style.Font.Bold = true;
        style.ParagraphFormat.Alignment = ParagraphAlignment.Center;
        style.ParagraphFormat.SpaceAfter = "2cm";

        // Subheader is a new (style-derived) style built from Normal.
        style = document.Styles.AddStyle("Subheader", "Normal");
        style.Font.Size = 24;
        style.Font.Bold = true;
        style.ParagraphFormat.Alignment = ParagraphAlignment.Center;
        style.ParagraphFormat.SpaceAfter = 24;

        style = document.Styles.AddStyle("Subheader1", "Normal");
        style.Font.Size = 15;
        style.ParagraphFormat.Alignment = ParagraphAlignment.Center;
        style.ParagraphFormat.SpaceAfter = 18;

        style = document.Styles.AddStyle("SectionTitle", "Normal");
        style.Font.Size = 24;
        style.Font.Bold = true;
        style.ParagraphFormat.SpaceAfter = 18;

        style = document.Styles["Heading1"];
        style.Font.Name = "Tahoma";
        style.Font.Size = 14;
        style.Font.Bold = true;
        style.Font.Color = Colors.DarkBlue;
        style.ParagraphFormat.PageBreakBefore = true;
        style.ParagraphFormat.SpaceAfter = 6;

        style = document.Styles["Heading2"];
        style.Font.Size = 12;
        style.Font.Bold = true;
        style.ParagraphFormat.PageBreakBefore = false;
        style.ParagraphFormat.SpaceBefore = 6;
        style.ParagraphFormat.SpaceAfter = 6;

        style = document.Styles["Heading3"];
        style.Font.Size = 10;
        style.Font.Bold = true;
        style.Font.Italic = true;
        style.ParagraphFormat.SpaceBefore = 6;
        style.ParagraphFormat.SpaceAfter = 3;

        style = document.Styles.AddStyle("Body", "Normal");
        style.ParagraphFormat.Alignment = ParagraphAlignment.Left;

        style = document.Styles["Footer"];
        style.ParagraphFormat.AddTabStop("8cm", MigraDoc.DocumentObjectModel.TabAlignment.Center);
    }

    ///<summary>
    /// Creation of the the document has allimportant Document declaration, which is rendered, and at this point we call the styles procedure for initialisation. Document is created as MIGRA document.
    /// </summary>
    static void CreateDocument(PdfDocumentRenderer renderer)
    {
        // Create a new MigraDoc document
        Document document = new Document();
        document.Info.Title = "Real LIfe Pathway outcome";
        document.Info.Subject = "The Pathways program asks the participant to consider up to 12 pathways (Accommodation, Employment, Finance, Morals, Attitude, Health, Insurance, Addiction, Social Network, Family, Friends and Education) and record issues under these topic hedings.";
        document.Info.Keywords = "Real Life, pathway, pathways, Accommodation, Employment, Finance, Morals, Attitude, Health, Insurance, Addiction, Social Network, Family, Friends, Education";

        // Styles used to format text in the MigraDocument
        DefineStyles(document);

        // Create cover page
        DefineCover(document);


        DefineContent(document);

        // Create the renderer
        renderer.Document = document;
    }

    ///<summary>
    /// Defines the cover page of the report: logo, titles, player name and date.
    /// </summary>
    public static void DefineCover(Document document)
    {
        // Define document area
        Section section = document.AddSection();

        //Logo (reference from StreamingAssets folder)
        Paragraph pgph = section.AddParagraph();

        pgph.Format.SpaceAfter = "3cm";
        pgph.AddBookmark(l10n.Translator.GetTranslatedString("app_title"));

        MigraDoc.DocumentObjectModel.Shapes.Image image = section.AddImage(UnityEngine.Application.streamingAssetsPath + "/RL_Logo_with_globe.png");
        image.Width = "6cm";
        image.Left = (A4Width - (double)image.Width) / 2;
        image.RelativeHorizontal = MigraDoc.DocumentObjectModel.Shapes.RelativeHorizontal.Page;

        //Header material

        section.AddParagraph();
        section.AddParagraph(l10n.Translator.GetTranslatedString("project_title"), "Header");
        section.AddParagraph(l10n.Translator.GetTranslatedString("app_title"), "SubHeader");
        section.AddParagraph(" ", "Subheader");
        pgph = section.AddParagraph(Controller.PlayerData.PlayerName, "SubHeader1");
        pgph.Format.Font.Bold = true;
        section.AddParagraph(timestamp.ToString("f"), "SubHeader1");
    }
    private static void DefineContent(Document document)
    {
        Section section;
        section = document.AddSection();
        section.AddParagraph(l10n.Translator.GetTranslatedString("txt_pdf_intro_heading"), "Heading1");
        section.AddParagraph(l10n.Translator.GetTranslatedString("txt_pdf_intro"), "Body");

        List<Step>[] allSteps = new List<Step>[6];
        for (int i = 0; i < allSteps.Length; i++)
        {
            allSteps[i] = new List<Step>();
        }
        foreach (Pathway pathway in Controller.PlayerData.SavedPathways)
        {
            if (pathway.Completed)
            {
                foreach (Priority priority in pathway.Priorities.FindAll(x => x.Active))
                {

                    foreach (int phase in new int[] { -1, 0, 1, 2, 3, 4 })
                    {
                        List<Step> tempList;
                        tempList = priority.Steps.FindAll(y => y.Phase == phase);
                        tempList.ForEach(x => x.L10PathwayName = pathway.L10nName);
                        allSteps[phase + 1].InsertRange(allSteps[phase + 1].Count, tempList);
                    }
                }
            }
        }
        for (int i = 0; i < allSteps.Length; i++)
        {
            List<Step> tempSteps = allSteps[i];
            document.LastSection.AddParagraph(l10n.Translator.GetTranslatedString("txt_phase_" + (i - 1)), "Heading2");
            section.AddParagraph(l10n.Translator.GetTranslatedString("txt_phase_" + (i - 1) + "_desc"));

            //Tables
            Table table = new Table();
            table.Borders.Width = 0.75;

            table.AddColumn(Unit.FromCentimeter(4));
            table.AddColumn(Unit.FromCentimeter(4));
            table.AddColumn(Unit.FromCentimeter(8));

            Row row = table.AddRow();
            row.Shading.Color = Colors.PaleGoldenrod;

            Cell cell = row.Cells[0];
            cell.AddParagraph(l10n.Translator.GetTranslatedString("txt_pathway"));
            cell = row.Cells[1];
            cell.AddParagraph(l10n.Translator.GetTranslatedString("txt_priority"));
            cell = row.Cells[2];
            cell.AddParagraph(l10n.Translator.GetTranslatedString("txt_step"));

            if (tempSteps.Count == 0)
            {
                row = table.AddRow();
                row.Format.Alignment = ParagraphAlignment.Center;
                row.Format.Font.Italic = true;
                row.Cells[0].AddParagraph(l10n.Translator.GetTranslatedString("txt_empty_phase"));
                row.Cells[0].MergeRight = 2;
            }
            tempSteps.ForEach(step =>
            {
                {
                    row = table.AddRow();
                    row.Cells[0].AddParagraph(l10n.Translator.GetTranslatedString(step.L10PathwayName));
                    row.Cells[1].AddParagraph(l10n.Translator.GetTranslatedString(step.PriorityName));
                    row.Cells[2].AddParagraph(step.StepText);

                }
            });
            // Add the table to the section.
            document.LastSection.Add(table);
        }
    }
    /// <summary>
    /// Method for adding a step in a Pathway
    /// </summary>
    /// <param name="table">Table the row is added to</param>
    /// <param name="step">Step to add</param>
    static void AddStep(Table table, Step step)
    {
        string stepPhase = step.Phase + " \t";

        Row row = table.AddRow();
        row.Cells[0].AddParagraph(l10n.Translator.GetTranslatedString(step.PriorityName));
        row.Cells[1].AddParagraph(stepPhase);
    }
    /// <summary>
    /// additional formatting for pdf list
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private static string BulletList(string items)
    {
        char[] delimiters = new char[] { ',', '.', '¶' };
        string[] eachItem = items.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
        string newList = string.Empty;
        foreach(string a in eachItem)
        {
            newList += ("\n    ●\t" + a.Trim());
        }
        if (newList.Length < 2)
        {
            return newList;
        }
        return newList.Substring(2);
    }
    /// <summary>
    /// //Inside a document there are three objects that can contain a table: A section, a header or footer and a table cell. 
    /// The most common is a section
    /// </summary>
    /// <param name="document"></param>
    public static void DefineTables(Document document)
    {
        Paragraph paragraph = document.LastSection.AddParagraph("Table Overview", "Heading1");
        paragraph.AddBookmark("Tables");

        DemonstrateSimpleTable(document);
        DemonstrateAlignment(document);
        DemonstrateCellMerge(document);
    }

    /// <summary>
    /// Creating simple tables is easy, fast and experience tells you that most tables just have visible borders.  
    /// </summary>
    /// <param name="document"></param>
    public static void DemonstrateSimpleTable(Document document)
    {
        document.LastSection.AddParagraph("Simple Tables", "Heading2");

        MigraDoc.DocumentObjectModel.Tables.Table table = new MigraDoc.DocumentObjectModel.Tables.Table();
        table.Borders.Width = 0.75;

        Column column = table.AddColumn(MigraDoc.DocumentObjectModel.Unit.FromCentimeter(2));
        column.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;

        table.AddColumn(MigraDoc.DocumentObjectModel.Unit.FromCentimeter(5));

        Row row = table.AddRow();
        row.Shading.Color = MigraDoc.DocumentObjectModel.Colors.PaleGoldenrod;

        Cell cell = row.Cells[0];
        cell.AddParagraph("Itemus");
        cell = row.Cells[1];
        cell.AddParagraph("Descriptum");

        row = table.AddRow();
        cell = row.Cells[0];
        cell.AddParagraph("1");
        cell = row.Cells[1];
        cell.AddParagraph("ABC");

        row = table.AddRow();
        cell = row.Cells[0];
        cell.AddParagraph("2");
        cell = row.Cells[1];
        cell.AddParagraph("Abcdefghijklmno");

        table.SetEdge(0, 0, 2, 3, Edge.Box, MigraDoc.DocumentObjectModel.BorderStyle.Single, 1.5, MigraDoc.DocumentObjectModel.Colors.Black);
        document.LastSection.Add(table);
    }

    /// <summary>
    /// One of our users used MigraDoc for an ID card and requested an example how to align contents in table cells.
    /// It’s a bit unusual because borders, shadings and opacity normally only affects to text, placed before the content table is rendered.
    /// </summary>
    /// <param name="document"></param>
    public static void DemonstrateAlignment(Document document)
    {
        document.LastSection.AddParagraph("Cell Alignment", "Heading2");

        Table table = document.LastSection.AddTable();
        table.Borders.Visible = true;
        table.Format.Shading.Color = Colors.LavenderBlush;
        table.Shading.Color = Colors.Salmon;
        table.TopPadding = 5;
        table.BottomPadding = 5;

        Column column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Left;
        column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Center;
        column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Right;

        // Set height for all rows at once
        table.Rows.Height = 35;
        Row row = table.AddRow();
        row.VerticalAlignment = VerticalAlignment.Top;
        row.Cells[0].AddParagraph("Text");
        row.Cells[1].AddParagraph("Text");
        row.Cells[2].AddParagraph("Text");

        row = table.AddRow();
        row.VerticalAlignment = VerticalAlignment.Center;
        row.Cells[0].AddParagraph("Text");
        row.Cells[1].AddParagraph("Text");
        row.Cells[2].AddParagraph("Text");

        row = table.AddRow();
        row.VerticalAlignment = VerticalAlignment.Bottom;
        row.Cells[0].AddParagraph("Text");
        row.Cells[1].AddParagraph("Text");
        row.Cells[2].AddParagraph("Text");
    }

    /// <summary>
    /// MIGRADOC can apply cell merges both, vertical and horizontal. 
    /// Once declared in a separate translated method, they can be injected elsewhere in the procedure.
    /// </summary>
    /// <param name="document"></param>
    public static void DemonstrateCellMerge(Document document)
    {
        document.LastSection.AddParagraph("Cell Merge", "Heading2");

        Table table = document.LastSection.AddTable();
        table.Borders.Visible = true;
        table.TopPadding = 5;
        table.BottomPadding = 5;

        Column column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Left;
        column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Center;
        column = table.AddColumn();
        column.Format.Alignment = ParagraphAlignment.Right;

        // Set height for all rows at once
        table.Rows.Height = 35;
        Row row = table.AddRow();
        row.Cells[0].AddParagraph("Merge Right");
        row.Cells[0].MergeRight = 1;

        row = table.AddRow();
        row.VerticalAlignment = VerticalAlignment.Bottom;
        row.Cells[0].MergeDown = 1;
        row.Cells[0].VerticalAlignment = VerticalAlignment.Bottom;
        row.Cells[0].AddParagraph("Merge Down");

        table.AddRow();
    }
    private static double A4Width = XUnit.FromCentimeter(21).Point;
    private static double A4Height = XUnit.FromCentimeter(29.7).Point;
    private static XRect GetRect(int index)
    {
        XRect rect;
        rect = new XRect(0, 0, ((A4Width / 3) * 0.9), ((A4Height / 3) * 0.9));
        rect.X = (index % 3) * (A4Width / 3) + ((A4Width * 0.05) / 3);
        rect.Y = (index / 3) * (A4Height / 3) + ((A4Height * 0.05) / 3);
        return rect;
    }
    public static string Get_StreamingAssets_Path()
    {
        return "file:///" + UnityEngine.Application.streamingAssetsPath;
    }
}//End of Class

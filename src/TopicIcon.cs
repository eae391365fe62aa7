/*
 * Shows one topic of a domain as a coloured icon; assigning DomainItem names the object, fills the
 * label and applies the domain's colours.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TopicIcon : MonoBehaviour {

	public Image TopicBG;
	public Text TopicText;
    public Text NumText;
    public Image DisableIcon;

    DomainConfig _domainItem;
    public int PriorityIndex { get; set; }
    public DomainConfig DomainItem
    {
        get
        {
            return _domainItem;
        }
        set
        {
            _domainItem = value;
            // PriorityIndex must be set first. Beyond the named topics, for example 3 names and
            // index 4, the name becomes L10nName plus "_4" and the label becomes
            // "topic_additional".
            var priorityName = _domainItem.TopicNames.Count > PriorityIndex ? _domainItem.TopicNames[PriorityIndex] : _domainItem.L10nName + "_" + PriorityIndex;
            gameObject.name = "TI_" + priorityName; 

            TopicBG.color = _domainItem.Colour;
            var tt = _domainItem.TopicNames.Count > PriorityIndex ? priorityName : "topic_additional";
            TopicText.text = l10n.Translator.GetTranslatedString(tt);
            TopicText.color = _domainItem.TextColour;
            NumText.color = _domainItem.TextColour;
            DisableIcon.color = _domainItem.TextColour;
        }
    }
}

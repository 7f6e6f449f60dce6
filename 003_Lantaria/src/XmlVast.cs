#pragma warning disable 1591

using System.Xml.Serialization;

namespace Lantaria
{

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class VAST {
    
    [System.Xml.Serialization.XmlElementAttribute("Ad")]
    public VASTAD[] Ad { get; set; }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class VASTAD {
    
    public VASTADInLine InLine { get; set; }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class VASTADInLine {
    
    public string AdSystem { get; set; }
    
    public string AdTitle { get; set; }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Creative", IsNullable=false)]
    public VASTADInLineCreative[] Creatives { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class VASTADInLineCreative {
    
    public VASTADInLineCreativeLinear Linear { get; set; }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class VASTADInLineCreativeLinear {
    
    public string Duration { get; set; }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("MediaFile", IsNullable=false)]
    public VASTADInLineCreativeLinearMediaFile[] MediaFiles { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class VASTADInLineCreativeLinearMediaFile {
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public VASTADInLineCreativeLinearMediaFileDelivery delivery { get; set; }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type { get; set; }
    
    [System.Xml.Serialization.XmlTextAttribute(DataType="anyURI")]
    public string Value { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
public enum ItemChoiceType {
    
    HTMLResource,
    
    IFrameResource,
    
    StaticResource,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
public enum ItemChoiceType1 {
    
    HTMLResource,
    
    IFrameResource,
    
    StaticResource,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public enum TrackingEvents_typeTrackingEvent {
    
    creativeView,
    
    start,
    
    midpoint,
    
    firstQuartile,
    
    thirdQuartile,
    
    complete,
    
    mute,
    
    unmute,
    
    pause,
    
    rewind,
    
    resume,
    
    fullscreen,
    
    expand,
    
    collapse,
    
    acceptInvitation,
    
    close,
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public enum VASTADInLineCreativeLinearMediaFileDelivery {
    
    streaming,
    
    progressive,
}

}

#pragma warning restore 1591

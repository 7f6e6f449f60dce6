#pragma warning disable 1591

using System.Xml.Serialization;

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

#pragma warning restore 1591

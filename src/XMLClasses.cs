using System;
using System.Xml;
using System.Xml.Serialization;




/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false),]
public enum ItemsChoiceType
{

    /// <remarks/>
    BIOSValue,

    /// <remarks/>
    BiosMapping,

    /// <remarks/>
    DefaultId,

    /// <remarks/>
    Dependencies,

    /// <remarks/>
    DisplayValue,

    /// <remarks/>
    TokenID,

    /// <remarks/>
    Value,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
public enum ItemsChoiceType1
{

    /// <remarks/>
    AliasName,

    /// <remarks/>
    BiosMapping,

    /// <remarks/>
    Dependencies,

    /// <remarks/>
    DisplayIndex,

    /// <remarks/>
    DisplayName,

    /// <remarks/>
    Help,

    /// <remarks/>
    Modifier,

    /// <remarks/>
    Name,

    /// <remarks/>
    UnsupportedPossibleValue,

    /// <remarks/>
    ValueStruct,
}

using System;
using System.Xml;
using System.Xml.Serialization;




/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), 
System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class ConfigData
{

    /// <remarks/>
    public ConfigDataConfigDataEntry ConfigDataEntry { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntry
{

    /// <remarks/>
    public ConfigDataConfigDataEntryFormSet FormSet { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSet
{

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Form")]
    public ConfigDataConfigDataEntryFormSetForm[] Form { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetForm
{

    /// <remarks/>
    public ConfigDataConfigDataEntryFormSetFormDisplayTitle DisplayTitle { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ConfigItem")]
    public ConfigDataConfigDataEntryFormSetFormConfigItem[] ConfigItem { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Title { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormDisplayTitle
{

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItem
{

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AliasName", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("BiosMapping", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping))]
    [System.Xml.Serialization.XmlElementAttribute("Dependencies", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemDependencies))]
    [System.Xml.Serialization.XmlElementAttribute("DisplayIndex", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("DisplayName", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName))]
    [System.Xml.Serialization.XmlElementAttribute("Help", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemHelp))]
    [System.Xml.Serialization.XmlElementAttribute("Modifier", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("Name", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("UnsupportedPossibleValue", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("ValueStruct", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public object[] Items { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType1[] ItemsElementName { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Type { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool ReadOnly { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Min { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Max { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDisplayName
{

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Lang { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemHelp
{

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemValueStruct
{

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BIOSValue", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("BiosMapping", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping))]
    [System.Xml.Serialization.XmlElementAttribute("DefaultId", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("Dependencies", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemDependencies))]
    [System.Xml.Serialization.XmlElementAttribute("DisplayValue", typeof(ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue))]
    [System.Xml.Serialization.XmlElementAttribute("TokenID", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("Value", typeof(string))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public object[] Items { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType[] ItemsElementName { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemValueStructDisplayValue
{

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Lang { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemBiosMapping
{

    /// <remarks/>
    public ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingFunction Read { get; set; }

    /// <remarks/>
    public ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingFunction Write { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemBiosMappingFunction
{

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ushort Class { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ushort Select { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Function { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDependencies
{

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Dependency")]
    public ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesDependency[] Dependency { get; set; }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0"), 
System.SerializableAttribute(), 
System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class ConfigDataConfigDataEntryFormSetFormConfigItemDependenciesDependency
{

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Type { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Attribute { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Value { get; set; }
}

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

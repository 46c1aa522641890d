using System;
using System.Collections.Generic;

namespace Autograph.DAO.Models {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.DAO.Models")]
public partial class Route : object {
    
    private System.Nullable<int> code_endField;
    
    private int codeField;
    
    private System.Nullable<int> code_strtField;
    
    private System.Nullable<double> codepointField;
    
    private string driver_codeField;
    
    private int driver_slotField;
    
    private long finishField;
    
    private byte[] hashField;
    
    private bool importedField;
    
    private bool is_downloadedField;
    
    private bool is_pairedField;
    
    private long startField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Nullable<int> code_end
    {
        get { return code_endField; }
        set { code_endField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public int code
    {
        get { return codeField; }
        set { codeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.Nullable<int> code_strt
    {
        get { return code_strtField; }
        set { code_strtField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public System.Nullable<double> codepoint
    {
        get { return codepointField; }
        set { codepointField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public string driver_code
    {
        get { return driver_codeField; }
        set { driver_codeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
    public int driver_slot
    {
        get { return driver_slotField; }
        set { driver_slotField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
    public long finish
    {
        get { return finishField; }
        set { finishField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
    public byte[] hash
    {
        get { return hashField; }
        set { hashField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
    public bool imported
    {
        get { return importedField; }
        set { importedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
    public bool is_downloaded
    {
        get { return is_downloadedField; }
        set { is_downloadedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
    public bool is_paired
    {
        get { return is_pairedField; }
        set { is_pairedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
    public long start
    {
        get { return startField; }
        set { startField = value; }
    }
}
}

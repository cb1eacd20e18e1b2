using System.Xml.Serialization;

namespace Fentato.Dwergheim.Cloud.Client.Auth
{
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://sts.amazonaws.com/doc/2011-06-15/")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="https://sts.amazonaws.com/doc/2011-06-15/", IsNullable=false)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AssumeRoleWithWebIdentityResponse {
    
    private object[] itemsField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AssumeRoleWithWebIdentityResult", typeof(AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResult))]
    [System.Xml.Serialization.XmlElementAttribute("ResponseMetadata", typeof(AssumeRoleWithWebIdentityResponseResponseMetadata))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://sts.amazonaws.com/doc/2011-06-15/")]
public class AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResult {
    
    private string audienceField;
    
    private string providerField;
    
    private string subjectFromWebIdentityTokenField;
    
    private AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultAssumedRoleUser[] assumedRoleUserField;
    
    private AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultCredentials[] credentialsField;
    
    /// <remarks/>
    public string Audience {
        get {
            return this.audienceField;
        }
        set {
            this.audienceField = value;
        }
    }
    
    /// <remarks/>
    public string Provider {
        get {
            return this.providerField;
        }
        set {
            this.providerField = value;
        }
    }
    
    /// <remarks/>
    public string SubjectFromWebIdentityToken {
        get {
            return this.subjectFromWebIdentityTokenField;
        }
        set {
            this.subjectFromWebIdentityTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AssumedRoleUser")]
    public AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultAssumedRoleUser[] AssumedRoleUser {
        get {
            return this.assumedRoleUserField;
        }
        set {
            this.assumedRoleUserField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Credentials")]
    public AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultCredentials[] Credentials {
        get {
            return this.credentialsField;
        }
        set {
            this.credentialsField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://sts.amazonaws.com/doc/2011-06-15/")]
public class AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultAssumedRoleUser {
    
    private string assumedRoleIdField;
    
    private string arnField;
    
    /// <remarks/>
    public string AssumedRoleId {
        get {
            return this.assumedRoleIdField;
        }
        set {
            this.assumedRoleIdField = value;
        }
    }
    
    /// <remarks/>
    public string Arn {
        get {
            return this.arnField;
        }
        set {
            this.arnField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://sts.amazonaws.com/doc/2011-06-15/")]
public class AssumeRoleWithWebIdentityResponseAssumeRoleWithWebIdentityResultCredentials {
    
    private string accessKeyIdField;
    
    private string secretAccessKeyField;
    
    private string sessionTokenField;
    
    private string expirationField;
    
    /// <remarks/>
    public string AccessKeyId {
        get {
            return this.accessKeyIdField;
        }
        set {
            this.accessKeyIdField = value;
        }
    }
    
    /// <remarks/>
    public string SecretAccessKey {
        get {
            return this.secretAccessKeyField;
        }
        set {
            this.secretAccessKeyField = value;
        }
    }
    
    /// <remarks/>
    public string SessionToken {
        get {
            return this.sessionTokenField;
        }
        set {
            this.sessionTokenField = value;
        }
    }
    
    /// <remarks/>
    public string Expiration {
        get {
            return this.expirationField;
        }
        set {
            this.expirationField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "0.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://sts.amazonaws.com/doc/2011-06-15/")]
public class AssumeRoleWithWebIdentityResponseResponseMetadata {
    
    private string requestIdField;
    
    /// <remarks/>
    public string RequestId {
        get {
            return this.requestIdField;
        }
        set {
            this.requestIdField = value;
        }
    }
}
}

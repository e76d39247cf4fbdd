/*
 * Describes a business task: a Task that also carries its library name, unique name, group, class
 * name, image URL and source kind, with XML mappings for all of them except the library name.
 * GetCompleteName builds an upper-case lookup key from the group and the name. HasCompatibleInputs
 * checks whether a set of attributes can feed every input. Repair makes the inputs and outputs
 * match a definition task. Initialize copies the metadata and the attribute lists from a
 * dictionary task. Clone copies the task as a BusinessTask, and ToTask copies it as a plain Task
 * without the business fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using raldelio.business.libraries;
using raldelio.data;
using raldelio.data.objects;
using raldelio.data.templates;
using raldelio.data.configuration;
using raldelio.system.tasks;
using raldelio.system.script;

namespace raldelio.business.tasks
{
    /// <summary>
    /// Tarea de negocio es una tarea especializada y con una asignación de propósito específica
    /// en la gestión de la información.  
    /// Incorpora la capacidad de contar con la referencia de la librería que la ejecuta.
    /// 
    /// Atributos:
    /// <ul>
    ///     <li>BusinessLibraryName</li>
    /// </ul>
    /// </summary>
    [Serializable]
    [XmlType("BusinessTask", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "businessTask", IsNullable = false, Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class BusinessTask : Task
    {
        #region Enumerative

        #region Types

        /// <summary>
        /// Business processing target settings options types.
        /// </summary>
        [XmlType("BusinessTaskPropertyKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
        public enum BusinessTaskPropertyKind
        {
            Input,
            Output
        }

        #endregion

        #endregion

        #region Members

        /// <summary>
        /// Intérprete de script de ejecución
        /// </summary>
        protected ScriptInterpreter myExecutionScriptInterpreter;

        /// <summary>
        /// Biblioteca de negocio.
        /// BusinessLibraryName
        /// </summary>
        private string myBusinessLibraryName;
        
        /// <summary>
        /// Starts as an empty string, so a new task reports "" rather than null; Initialize and
        /// Clone then overwrite it with whatever the source task holds, null included.
        /// </summary>
        private string uniqueName = "";
        /// <summary>
        /// Unique name
        /// UniqueName
        /// </summary>
        [XmlElement("UniqueName")]
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; }
        }

        /// <summary>
        /// Image Url
        /// </summary>
        private string myImageUrl;

        /// <summary>
        /// Tarea de negocio es una tarea especializada y con una
        /// asignación de propósito específica en la gestión de la información.
        /// BusinessTask
        /// </summary>
        public BusinessTask()
		{
        }

        /// <summary>
        /// Marked XmlIgnore, so the library name is never written to or read from XML; a
        /// deserialized task has it null until Initialize copies it or a caller sets it.
        /// </summary>
        [XmlIgnore]
        public string BusinessLibraryName
        {
            get { return myBusinessLibraryName; }
            set { myBusinessLibraryName = value; }
        }
        #endregion

        /// <summary>
        /// Image Url
        /// </summary>
        [XmlElement("imageUrl")]
        public string ImageUrl
        {
            // Clone copies the image URL, but Initialize and ToTask do not, so a task built by
            // Initialize keeps its previous value.
            get { return myImageUrl; }
            set { myImageUrl = value; }
        }

        /// <summary>
        /// Member source kind
        /// SourceKind
        /// </summary>
        private DataSourceKind mySourceKind;

        /// <summary>
        /// Member source kind
        /// SourceKind
        /// </summary>
        [XmlElement("sourceKind")]
        public DataSourceKind SourceKind
        {
            // Initialize and Clone carry the source kind over; ToTask drops it because the plain
            // Task has no such member.
            get { return mySourceKind; }
            set { mySourceKind = value; }
        }

        /// <summary>
        /// Member group name
        /// GroupName
        /// </summary>
        private string myGroupName;

        /// <summary>
        /// Member group name
        /// GroupName
        /// </summary>
        [XmlElement("groupName")]
        public string GroupName
        {
            get { return myGroupName; }
            set { myGroupName = value; }
        }

        /// <summary>
        /// Member class name
        /// ClassName
        /// </summary>
        private string myClassName;

        /// <summary>
        /// Member class name
        /// ClassName
        /// </summary>
        [XmlElement("className")]
        public string ClassName
        {
            get { return myClassName; }
            set { myClassName = value; }
        }

        /// <summary>
        /// Obtener nombre completo de tarea de negocio
        /// GetCompleteName
        /// </summary>
        public string GetCompleteName()
        {
            // The group prefix is added only when GroupName is not null: group "Sales" and name
            // "Invoice" give "SALES$INVOICE", a null group gives "INVOICE", and an empty group
            // gives "$INVOICE".
            string tCompleteName = "";
            if(GroupName != null)
            {
                tCompleteName += GroupName.ToUpper() + "$";
            }
            // A null Name throws a NullReferenceException here, and ToUpper follows the current
            // culture.
            tCompleteName += this.Name.ToUpper();
            return tCompleteName;
        }

        /// <summary>
        /// Chequeos especificos
        /// </summary>
        /// <returns></returns>
        public virtual system.tracking.TaskLog CustomCheck()
        {
            // The base check adds nothing and returns an empty log; derived tasks override it to
            // report their own findings.
            return new system.tracking.TaskLog();
        }

        /// <summary>
        /// Tells if the given attributes can feed the task: each input finds one of its name and
        /// value type.
        /// </summary>
        public bool HasCompatibleInputs(List<ObjectAttribute> someObjectAttributes)
        {
            // Each input needs at least one attribute with the same name, ignoring case, and an
            // equal ValueType; extra attributes are ignored. With no inputs, TrueForAll returns
            // true without reading the list. For example, an input "Amount" is matched by an
            // attribute "amount" only if their value types are equal.
            return Inputs.TrueForAll(i => someObjectAttributes.Exists(o => string.Equals(o.Name, i.Name, StringComparison.OrdinalIgnoreCase) && o.ValueType == i.ValueType));
        }

        /// <summary>
        /// Reparar esquema
        /// </summary>
        /// <param name="aDefinitionBusinessTask"></param>
        public void Repair(BusinessTask aDefinitionBusinessTask)
        {
            // With a null definition the task is left exactly as it was.
            if (aDefinitionBusinessTask != null)
            {
                // Checkeo de las entradas
                // -----------------------
                for (int i = 0; i < Inputs.Count; i++)
                {
                    ObjectAttribute tAttribute = Inputs[i];
                    ObjectAttribute tDefinitionAttribute = aDefinitionBusinessTask.GetInputWithName(tAttribute.Name);
                    // An input whose name the definition still has is refreshed in its name,
                    // title, description, type and required areas; an input the definition lacks
                    // is removed, and i steps back one so the next item, which has moved into this
                    // slot, is still checked. With [A, B, C] and B unknown, B is removed at i = 1,
                    // i drops to 0, and the next pass checks C at 1.
                    if (tDefinitionAttribute != null) tAttribute.Repair(tDefinitionAttribute, new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Name, ObjectAttribute.ObjectAttributeArea.Title, ObjectAttribute.ObjectAttributeArea.Description, ObjectAttribute.ObjectAttributeArea.Type, ObjectAttribute.ObjectAttributeArea.Required });
                    else { Inputs.RemoveAt(i); i -= 1; }
                }
                // Runs after the removals, so the inputs end up with the surviving inputs in their
                // old order, followed by clones of any definition inputs this task did not have.
                foreach (ObjectAttribute tInput in aDefinitionBusinessTask.Inputs)
                {
                    ObjectAttribute tExistingInput = this.GetInputWithName(tInput.Name);
                    if (tExistingInput == null)
                    {
                        Inputs.Add(tInput.Clone());
                    }
                }
                // Checkeo de las salidas
                // ----------------------
                for (int i = 0; i < Outputs.Count; i++)
                {
                    ObjectAttribute tAttribute = Outputs[i];
                    ObjectAttribute tDefinitionAttribute = aDefinitionBusinessTask.GetOutputWithName(tAttribute.Name);
                    // Outputs follow the same remove-or-refresh rule as inputs, but the Required
                    // area is not repaired for them.
                    if (tDefinitionAttribute != null) tAttribute.Repair(tDefinitionAttribute, new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Name, ObjectAttribute.ObjectAttributeArea.Title, ObjectAttribute.ObjectAttributeArea.Description, ObjectAttribute.ObjectAttributeArea.Type });
                    else { Outputs.RemoveAt(i); i -= 1; }
                }
                // Appends clones of the definition outputs that are not yet present, after the
                // surviving ones.
                foreach (ObjectAttribute tOutput in aDefinitionBusinessTask.Outputs)
                {
                    ObjectAttribute tExistingOutput = this.GetOutputWithName(tOutput.Name);
                    if (tExistingOutput == null)
                    {
                        Outputs.Add(tOutput.Clone());
                    }
                }
            }
        }
        /// <summary>
        /// Inicializar
        /// </summary>
        /// <param name="aDictionaryBusinessTask"></param>
        public void Initialize(BusinessTask aDictionaryBusinessTask)
        {
            // Takes its identity and metadata from the dictionary entry; Title, ImageUrl and the
            // run state (index, step, status) are not copied. A null argument throws on this first
            // access.
            this.BusinessLibraryName = aDictionaryBusinessTask.BusinessLibraryName;
            this.GroupName = aDictionaryBusinessTask.GroupName;
            this.Id = aDictionaryBusinessTask.Id;
            this.ClassName = aDictionaryBusinessTask.ClassName;

            this.CreationDate = aDictionaryBusinessTask.CreationDate;
            this.Description = aDictionaryBusinessTask.Description;
            this.Id = aDictionaryBusinessTask.Id;
            this.LastModificationDate = aDictionaryBusinessTask.LastModificationDate;
            this.Name = aDictionaryBusinessTask.Name;
            this.UniqueName = aDictionaryBusinessTask.UniqueName;
            this.SourceKind = aDictionaryBusinessTask.SourceKind;

            // New lists replace the old ones, so earlier attributes are discarded and the lists
            // are not shared with the dictionary task. Each attribute is cloned with the Detail
            // area, the same way Clone and ToTask do it.
            this.Inputs = new List<ObjectAttribute>();
            foreach (ObjectAttribute tInput in aDictionaryBusinessTask.Inputs)
                this.Inputs.Add(tInput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
            this.Outputs = new List<ObjectAttribute>();
            foreach (ObjectAttribute tOutput in aDictionaryBusinessTask.Outputs)
                this.Outputs.Add(tOutput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
        }

        /// <summary>
        /// Crea una clonación del objeto
        /// </summary>
        /// <returns></returns>
        public new BusinessTask Clone()
        {
            // The new modifier hides Task.Clone, so only a call through a BusinessTask reference
            // reaches this copy; a call through a Task reference runs the base method.
            BusinessTask tBusinessTask = new BusinessTask()
            {
                BusinessLibraryName = this.BusinessLibraryName,
                UniqueName = this.UniqueName,
                ClassName = this.ClassName,

                CreationDate = this.CreationDate,
                Detail = this.Detail,
                CurrentIndex = this.CurrentIndex,
                CurrentStep = this.CurrentStep,
                Description = this.Description,
                GroupName = this.GroupName,
                Id = this.Id,
                ImageUrl = this.ImageUrl,
                LastModificationDate = this.LastModificationDate,
                MaximumIndex = this.MaximumIndex,
                Name = this.Name,
                ReportStatement = this.ReportStatement,
                SourceKind = this.SourceKind,
                State = this.State,
                Status = this.Status,
                Title = this.Title
            };
            // The copy's lists are filled with the results of each attribute's Clone, not given
            // this task's own lists, so adding to or removing from one task's lists leaves the
            // other's unchanged.
            foreach (ObjectAttribute tInput in this.Inputs)
                tBusinessTask.Inputs.Add(tInput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
            foreach (ObjectAttribute tOutput in this.Outputs)
                tBusinessTask.Outputs.Add(tOutput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
            return tBusinessTask;
        }
        /// <summary>
        /// Crea un Task desde la definición
        /// </summary>
        /// <returns></returns>
        public raldelio.system.tasks.Task ToTask()
        {
            // Only the general task members are copied. BusinessLibraryName, UniqueName,
            // ClassName, GroupName, SourceKind, ImageUrl and Id are not set on the plain Task.
            raldelio.system.tasks.Task tTask = new raldelio.system.tasks.Task()
            {
                CreationDate = this.CreationDate,
                Detail = this.Detail,
                CurrentIndex = this.CurrentIndex,
                CurrentStep = this.CurrentStep,
                Description = this.Description,
                LastModificationDate = this.LastModificationDate,
                MaximumIndex = this.MaximumIndex,
                Name = this.Name,
                ReportStatement = this.ReportStatement,
                State = this.State,
                Status = this.Status,
                Title = this.Title
            };
            // Inputs and outputs are copied by attribute Clone with the Detail area, as in Clone,
            // so the plain Task keeps the same attribute set.
            foreach (ObjectAttribute tInput in this.Inputs)
                tTask.Inputs.Add(tInput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
            foreach (ObjectAttribute tOutput in this.Outputs)
                tTask.Outputs.Add(tOutput.Clone(new List<ObjectAttribute.ObjectAttributeArea>() { ObjectAttribute.ObjectAttributeArea.Detail }));
            return tTask;
        }
    }
}

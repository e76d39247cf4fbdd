using System;
using System.Collections.Generic;
using raldelio.system.script;

namespace raldelio.data.database
{
    [Serializable]
    public abstract class DbDataQuery
    {
        private bool myIsTrackingEnabled;
        private string myName = ("dataquery_" + DateTime.Now.ToString("yyyyMMddhhmmssfff"));
        private string myDataModule;
        private string myDataTable;
        private string myDataTableAlias;
        private DbDataQueryType myType = DbDataQueryType.SelectQuery;

        private List<DbDataField> myFields = new List<DbDataField>();
        private DataExpression myExecutionCondition;

        public DbDataQuery()
        {
        }

        public bool IsTrackingEnabled
        {
            set { myIsTrackingEnabled = value; }
            get { return myIsTrackingEnabled; }
        }

        public string Name
        {
            set { myName = value; }
            get { return myName; }
        }

        public string DataModule
        {
            set { myDataModule = value; }
            get { return myDataModule; }
        }

        public string DataTable
        {
            set { myDataTable = value; }
            get { return myDataTable; }
        }

        public string DataTableAlias
        {
            set { myDataTableAlias = value; }
            get { return myDataTableAlias; }
        }

        public DbDataQueryType Type
        {
            set { myType = value; }
            get { return myType; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<DbDataField> Fields
        {
            set { myFields = new List<DbDataField>(value); }
            get { return myFields; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DataExpression ExecutionCondition
        {
            set { myExecutionCondition = value; }
            get { return myExecutionCondition; }
        }

        public DbDataField GetFieldWithBoundFieldName(string aBoundFieldName)
        {
            // On va itérer sur la collection des champs de la requête
            if (aBoundFieldName != null && myFields != null)
            {
                foreach (DbDataField wField in myFields)
                {
                    // Le champ répond-il au critère de recherche
                    if (wField.GetName().ToUpper().Equals(aBoundFieldName.ToUpper()))
                    {
                        // C'est bon on sort !
                        return wField;
                    }
                }
            }

            return null;
        }

        public DbDataField GetDataFieldWithName(string aName)
        {
            // On va itérer sur la collection des champs de la requête
            foreach (DbDataField wField in myFields)
            {
                // Le champ répond-il au critère de recherche ?
                if (wField.Alias.ToUpper().Equals(aName.ToUpper()))
                {
                    // C'est bon on sort !
                    return wField;
                }
                if (wField.Name.ToUpper().Equals(aName.ToUpper()))
                {
                    // C'est bon on sort !
                    return wField;
                }
            }

            return null;
        }

        public List<DbDataField> GetKeyDataFields()
        {
            // Initialisation des variables locales
            var aKeyDataFields = new List<DbDataField>();

            // On va itérer sur la collection des champs de la requête
            foreach (DbDataField wField in myFields)
            {
                // Le champ est-il une clé de la table ?
                if (!wField.IsKey && !wField.IsForeignKey) continue;

                // C'est bon on ajoute !
                aKeyDataFields.Add(wField);
            }

            return aKeyDataFields;
        }

        public List<DbDataField> GetPrimaryKeyDataFields()
        {
            // Initialisation des variables locales
            var aPrimaryKeyDataFields = new List<DbDataField>();

            // On itére sur la collection des champs
            foreach (DbDataField wField in myFields)
            {
                // Le champ est-il une clé de la table ?
                if (!wField.IsKey) continue;

                // C'est bon on ajoute !
                aPrimaryKeyDataFields.Add(wField);
            }

            return aPrimaryKeyDataFields;
        }

        public List<DbDataField> GetForeignKeyDataFields()
        {
            // Initialisation des variables locales
            var aForeignKeyDataFields = new List<DbDataField>();

            // On itére sur la collection des champs de la requête
            foreach (DbDataField wField in myFields)
            {
                // Le champ est-il une clé de la table ?
                if (!wField.IsForeignKey) continue;

                // C'est bon on ajoute !
                aForeignKeyDataFields.Add(wField);
            }

            return aForeignKeyDataFields;
        }

        public virtual void UpdateDataTable(string aDataModule, string aDataTable)
        {
        }
    }
}

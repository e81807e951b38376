/*
 * Wraps a FieldList that starts empty and can be emptied with ClearFieldList; the field factory
 * given to one constructor is only stored.
 */
using System;
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class FieldPickerModel
    {
        public FieldList Fields { get { return _fieldList; } set { _fieldList = value; } }

        /// <summary>
        /// True when the list currently holds no fields.
        /// </summary>
        public bool Empty { get { return _fieldList.Fields.Length > 0 ? false : true; } }

        public FieldPickerModel( Converter<string, IField> fieldFactory )
        {
            _fieldFactory = fieldFactory;
            _fieldList = new FieldList( new IField[0] );
        }

        public FieldPickerModel()
        {
            _fieldList = new FieldList(new IField[0]);
        }

        /// <summary>
        /// Removes every field by passing the list's own current fields; it does nothing when the
        /// list is already empty.
        /// </summary>
        public void ClearFieldList()
        {
            if(!_fieldList.Empty())
            _fieldList.Remove(_fieldList.Fields);
        }
        private FieldList _fieldList;
        private readonly Converter<string, IField> _fieldFactory;
    }
}

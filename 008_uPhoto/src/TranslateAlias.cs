// uPhoto.Controls.ITranslate (003) and Calretec.UI.ITranslate (Calretec/UI/ITranslate.cs, left out
// of the build) are one interface: every caller reaches the first under its short name.
global using ITranslate = uPhoto.Controls.ITranslate;

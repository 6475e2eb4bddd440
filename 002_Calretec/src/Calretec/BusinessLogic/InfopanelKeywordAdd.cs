/*
 * Immutable message record that carries a single keywords string and has no behavior.
 */
namespace Calretec.BusinessLogic;

public record InfoPanelKeywordAdd(string keywords);

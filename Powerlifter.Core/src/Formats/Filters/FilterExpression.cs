/*
 * Parses a filter string into a tree of FilterExpressionNode objects under a root group node, then
 * evaluates items by handing them to that root together with the shared Extensions list. Parse
 * pulls tokens from a FilterLexer and keeps a list of pending nodes that runs from the root to the
 * node being built. Each token is attached to the tail of that list, or to the nearest group,
 * condition or function found by walking back from it. Closing tokens trim the list back again.
 * Function arguments are gathered through one tracked function node, and delimiters finish each
 * argument. Unknown tokens and structural errors throw ArgumentException with the offending token
 * index.
 */
using System;
using System.Collections.Generic;

using Powerlifter.Formats.Syntax;

namespace Powerlifter.Formats.Filters
{
    /// <summary>
    /// Instances come only from Parse, so Match and GetValue always run on a tree that Parse has
    /// finished building.
    /// </summary>
    public class FilterExpression
    {
        #region private fields
        
        /// <summary>
        /// The string as passed to Parse, kept for reference only; evaluation uses the node tree
        /// alone.
        /// </summary>
        string m_Expression;
        /// <summary>
        /// Root of the tree: a Group node created without a token. Parse hangs the top-level
        /// expression on its Right.
        /// </summary>
        FilterExpressionNode m_Node;
        /// <summary>
        /// Passed unchanged to every Match and GetValue call on the root. It starts empty, and
        /// callers fill it through the Extensions property.
        /// </summary>
        List<object> m_Extensions;
        #endregion
        #region properties

        /// <summary>
        /// Gets parsed expression.
        /// </summary>
        public string Expression
        {
            get
            {
                return m_Expression;
            }
        }
        
        /// <summary>
        /// Gets root node.
        /// </summary>
        public FilterExpressionNode Node
        {
            get
            {
                return m_Node;
            }
        }
        
        /// <summary>
        /// Gets extensions collection.
        /// </summary>
        public List<object> Extensions
        {
            get
            {
                return m_Extensions;
            }
        }
        #endregion
        #region constructors

        private FilterExpression(string expr)
        {
            m_Expression = expr;
            // The root is a Group with no token, which is the node that SearchPreviousNode finds
            // last and the one Parse tests with IsTopGroup.
            m_Node = new FilterExpressionNode(FilterExpressionNodeType.Group, null);
            m_Extensions = new List<object>();
        }
        #endregion
        #region public methods

        /// <summary>
        /// Matches an item with expression and returns <c>true</c> if matches, <c>false</c> if doesn't match.
        /// </summary>
        /// <param name="item">An item.</param>
        /// <returns><c>bool</c>.</returns>
        public bool Match(object item)
        {
            // A null item is rejected here before any node sees it.
            if(item == null)
            {
                throw new ArgumentNullException("item");
            }
            
            // Evaluation is entirely recursive inside the node tree; this class only supplies the
            // root and the extensions.
            return m_Node.Match(item, m_Extensions);
        }

        /// <summary>
        /// Gets value from item.
        /// </summary>
        /// <param name="item">An item.</param>
        /// <returns>A value.</returns>
        public object GetValue(object item)
        {
            if(item == null)
            {
                throw new ArgumentNullException("item");
            }
            
            // Same delegation as Match, but returns the value the root computes for the item
            // instead of a boolean.
            return m_Node.GetValue(item, m_Extensions);
        }

        /// <summary>
        /// Parses expression and returns FilterExpression object.
        /// </summary>
        /// <param name="expr">An expression.</param>
        /// <returns>A FilterExpression object.</returns>
        public static FilterExpression Parse(string expr)
        {
            // Rejected input throws ArgumentNullException with parameter name expr.
            if(Strings.IsEmpty(expr))
            {
                throw new ArgumentNullException("expr", "Expression cannot be null or empty!");
            }

            FilterExpression exp = new FilterExpression(expr);
            // Pending-node path. Index 0 starts as the root, and the last entry is the node the
            // next token attaches to.
            List<FilterExpressionNode> nodes = new List<FilterExpressionNode>();
            nodes.Add(exp.m_Node);
            
            // The lexer is disposed when parsing ends, including when a syntax error is thrown.
            using(FilterLexer filterLexer = new FilterLexer(expr))
            {
                Token token = null;
                // True only directly after a Delimiter, because every other token clears it; this
                // is how two delimiters in a row are caught.
                bool delimiter = false;
                // The function node whose arguments are being collected; null while no call is
                // open.
                FilterExpressionNode start = null;
                
                // Parsing ends when the lexer returns null, either at the end of input or when no
                // pattern matches.
                while((token = filterLexer.NextToken()) != null)
                {
                    if(token.Name == "Unknown")
                    {
                        throw new ArgumentException("Syntax error on index " + token.Index + ", invalid token " + token.Value + "!", "expr");
                    }
                    
                    // A delimiter finishes one argument of the open function call.
                    if(token.Name == "Delimiter")
                    {
                        FilterExpressionNode last = nodes[nodes.Count - 1];
                        
                        // Rejects a delimiter outside a call, a second delimiter in a row, one
                        // right after the call opening (empty first argument), and one after an
                        // operator that still lacks its right operand.
                        if(start == null || delimiter || last == start || (last.IsOperator && last.Right == null))
                        {
                            throw new ArgumentException("Syntax error on index " + token.Index + ", invalid delimiter!", "expr");
                        }

                        // The tail of the path is the finished argument.
                        start.Arguments.Add(last);
                        int nodeIndex = nodes.IndexOf(start);
                        
                        if(nodeIndex >= 0)
                        {
                            // Cut the path back to the function node so the next argument is built
                            // from it afresh.
                            nodes.RemoveRange(nodeIndex + 1, nodes.Count - nodeIndex - 1);
                        }
                        delimiter = true;
                        continue;
                    }

                    delimiter = false;
                    // Null here means a GroupEnd or FunctionEnd token; both end an open function
                    // call when start is set.
                    FilterExpressionNode nextNode = InitializeNode(token);
                    
                    if(nextNode == null && start != null)
                    {
                        FilterExpressionNode last = nodes[nodes.Count - 1];

                        if(last.IsOperator && last.Right == null)
                        {
                            throw new ArgumentException("Syntax error on index " + token.Index + ", invalid argument expression!", "expr");
                        }
                        
                        // When the tail is the function itself (as in f()), there is no trailing
                        // argument to add.
                        if(last != start)
                        {
                            start.Arguments.Add(last);
                        }
                        
                        int nodeIndex = nodes.IndexOf(start);
                        nodes.RemoveRange(nodeIndex + 1, nodes.Count - nodeIndex - 1);
                        // The node just before the function on the path is its parent. The
                        // function always sits after the root, so nodeIndex - 1 is valid.
                        last = nodes[nodeIndex - 1];
                        
                        // The function becomes the parent's Right unless an operator follows. In
                        // that case the operator branch takes the function, still the tail, as its
                        // Left.
                        if(last.IsCondition || last.IsGroup)
                        {
                            Token peekToken = filterLexer.PeekToken();
                            FilterExpressionNode peekNode = peekToken != null ? InitializeNode(peekToken) : null;

                            if(peekNode != null)
                            {
                                // A value or another function directly after the closing token is
                                // two operands side by side.
                                if(peekNode.IsValue || peekNode.IsFunction)
                                {
                                    throw new ArgumentException("Syntax error on index " + peekToken.Index + ", invalid argument expression!", "expr");
                                }
                            }
                            
                            if(peekNode == null || !peekNode.IsOperator)
                            {
                                // The parent already holds a different right operand, so a second
                                // one would be lost.
                                if(last.Right != null && last.Right != start)
                                {
                                    throw new ArgumentException("Syntax error on index " + (peekToken ?? token).Index + ", invalid argument expression!", "expr");
                                }
                                last.Right = start;
                            }
                        }
                        
                        // Clearing start closes the call; later delimiters are rejected until
                        // another function opens.
                        start = null;
                        continue;
                    }
                    else if(nextNode == null)
                    {
                        bool moveBack = false;
                        FilterExpressionNode last = SearchPreviousNode(nodes, FilterExpressionNodeType.Group);

                        // Finding only the root means there was no matching group start.
                        if(last == null || last.IsTopGroup)
                        {
                            throw new ArgumentException("Syntax error on index " + token.Index + ", starting parenthesis is missing!", "expr");
                        } 

                        int nodeIndex = nodes.IndexOf(last);
                        
                        // Exactly one node inside the group: it replaces the group as Right of the
                        // group's parent, so (x) collapses to x.
                        if(nodes.Count - (nodeIndex + 1) == 1)
                        {
                            nodes[nodeIndex - 1].Right = nodes[nodeIndex + 1];
                            moveBack = true;
                        }
                        else if((last.Left ?? last.Right) == null)
                        {
                            throw new ArgumentException("Syntax error on index " + token.Index + ", group cannot be empty!", "expr");
                        }
                        
                        // Under a non-group parent that now holds the group or its content, the
                        // group and everything after it leave the path, and the parent becomes the
                        // tail.
                        if(!nodes[nodeIndex - 1].IsGroup)
                        {
                            if(moveBack || nodes[nodeIndex - 1].Right == last)
                            {
                                nodes.RemoveRange(nodeIndex, nodes.Count - nodeIndex);
                                continue;
                            }
                        }
                        
                        // Otherwise the group itself stays as the tail, so it can act as a
                        // finished operand, for example as the Left of a following operator.
                        nodes.RemoveRange(nodeIndex + 1, nodes.Count - nodeIndex - 1);
                    }
                    else
                    {
                        FilterExpressionNode last = nodes[nodes.Count - 1];

                        if(nextNode.IsFunction)
                        {
                            // Arguments are collected for this function until its closing token or
                            // a delimiter arrives.
                            start = nextNode;
                            delimiter = false;

                            // Functions attach only under an operator or group; the node still
                            // joins the path below.
                            if(last.IsOperator || last.IsGroup)
                            {
                                last.Right = nextNode;
                            }
                        }
                        else if(nextNode.IsCondition)
                        {
                            // The tail is a finished operand, or an open group, that the condition
                            // can take as its Left.
                            if(last.IsOperator || last.IsGroup || last.IsValue || last.IsFunction)
                            {
                                FilterExpressionNode prev = SearchPreviousNode(nodes, FilterExpressionNodeType.Group, FilterExpressionNodeType.Condition);

                                // Conditions nest to the right. For x C1 y C2 z, C2 takes y,
                                // replaces it on the path and becomes C1.Right, giving x C1 (y C2
                                // z).
                                if(prev.IsCondition && prev.Right == last)
                                {
                                    nextNode.Left = last;
                                    nodes[nodes.Count - 1] = nextNode;
                
                                    prev.Right = nextNode;
                                    continue;
                                }
                                else if(prev.IsTopGroup && prev == last)
                                {
                                    if(prev.Right != null && nextNode.Left == null)
                                    {
                                        nextNode.Left = prev.Right;
                                    }
                                    prev.Right = nextNode;
                                    nodes.Add(nextNode);
                                    continue;
                                }
                                else
                                {
                                    // The tail is inside a group: the condition wraps it and
                                    // becomes that group's Right.
                                    nextNode.Left = last;
                                    nodes[nodes.Count - 1] = nextNode;

                                    prev = SearchPreviousNode(nodes, FilterExpressionNodeType.Group);
                                    prev.Right = nextNode;
                                    continue;
                                }
                            }
                            else if(last.IsCondition)
                            {
                                if(last.Right != null)
                                {
                                    nextNode.Left = last.Right;
                                }
                                last.Right = nextNode;
                            }
                            else
                            {
                                throw new ArgumentException("Syntax error on index " + token.Index + " " + token.Value, "expr");
                            }
                        }
                        else if(nextNode.IsOperator)
                        {
                            // An operator cannot follow an opened but still empty group.
                            if(last.IsGroup && !last.IsTopGroup)
                            {
                                if((last.Left ?? last.Right) == null)
                                {
                                    throw new ArgumentException("Syntax error on index " + token.Index + " " + token.Value + ", value on left is missing!", "expr");
                                }
                            }
                            
                            // Operators associate left to right with no precedence. In a op1 b op2
                            // c, op2 takes op1 as its Left and replaces it, giving (a op1 b) op2
                            // c.
                            nextNode.Left = last;
                            nodes[nodes.Count - 1] = nextNode;
                            
                            FilterExpressionNode prev = SearchPreviousNode(nodes, FilterExpressionNodeType.Group, FilterExpressionNodeType.Condition, FilterExpressionNodeType.Function);
                            
                            // Under a function the operator is not hung on the function; it stays
                            // on the path as part of the current argument.
                            if(!prev.IsFunction)
                            {
                                prev.Right = nextNode;
                                continue;
                            }
                        }
                        else if(nextNode.IsGroup)
                        {
                            // A group may open only under a node that reports IsParent; it becomes
                            // that node's Right.
                            if(!last.IsParent)
                            {
                                throw new ArgumentException("Syntax error on index " + token.Index + " " + token.Value + ", group cannot start there!", "expr");
                            }
                            last.Right = nextNode;
                        }
                        else
                        {
                            // A value after an operator is its right operand and does not join the
                            // path, so the operator stays the tail and the next operator can wrap
                            // it.
                            if(last.IsOperator)
                            {
                                last.Right = nextNode;
                                continue;
                            }
                            else if(last.IsCondition || last.IsGroup)
                            {
                                // The peek decides whether the value becomes Right now or is left
                                // for a following operator to take as its Left.
                                Token peekToken = filterLexer.PeekToken();
                                FilterExpressionNode peekNode = peekToken != null ? InitializeNode(peekToken) : null;

                                if(peekNode != null)
                                {
                                    if(peekNode.IsValue || peekNode.IsFunction)
                                    {
                                        throw new ArgumentException("Syntax error on index " + peekToken.Index + ", invalid argument expression!", "expr");
                                    }
                                }
                                
                                if(peekNode == null || !peekNode.IsOperator)
                                {
                                    // The condition or group already has another right operand, so
                                    // the value would be a second operand.
                                    if(last.Right != null && last.Right != nextNode)
                                    {
                                        throw new ArgumentException("Syntax error on index " + (peekToken ?? token).Index + ", invalid argument expression!", "expr");
                                    }
                                    last.Right = nextNode;
                                }
                            }
                        }
                        
                        nodes.Add(nextNode);
                    }
                }
            }
            
            // One pending node left and nothing under the root: that node becomes the whole
            // expression.
            if(nodes.Count == 2 && exp.Node.Right == null)
            {
                exp.Node.Right = nodes[1];
            }
            else if(nodes.Count > 1 && exp.Node.Right == null)
            {
                throw new ArgumentException("Syntax error on index " + nodes[1].Index + ", invalid token " + nodes[1].Expression + "!", "expr");
            }
            
            return exp;
        }
        #endregion
        #region private methods

        /// <summary>
        /// Maps a token name to a node type. Any name not covered here must match a
        /// FilterExpressionNodeType member, ignoring case, or Enum.Parse throws ArgumentException.
        /// Peeked tokens pass through here too, so a peeked Unknown or Delimiter token also throws.
        /// </summary>
        static FilterExpressionNode InitializeNode(Token token)
        {
            if(token.Name == "Unknown")
            {
                throw new ArgumentException("Syntax error on index " + token.Index + ", invalid token " + token.Value + "!", "expr");
            }

            if(token.Name == "Delimiter")
            {
                throw new ArgumentException("Syntax error on index " + token.Index + ", invalid delimiter!", "expr");
            }

            if(token.Name == "GroupStart")
            {
                return new FilterExpressionNode(FilterExpressionNodeType.Group, token);
            }

            if(token.Name == "FunctionStart")
            {
                return new FilterExpressionNode(FilterExpressionNodeType.Function, token);
            }

            if(token.Name == "GroupEnd" || token.Name == "FunctionEnd")
            {
                return null;
            }

            return new FilterExpressionNode((FilterExpressionNodeType)Enum.Parse(typeof(FilterExpressionNodeType), token.Name, true), token);
        }
        
        /// <summary>
        /// Walks back from the tail and returns the first node whose type is any of the given
        /// types, or null if none. The position decides the result, not the order of the types.
        /// </summary>
        static FilterExpressionNode SearchPreviousNode(List<FilterExpressionNode> nodes, params FilterExpressionNodeType[] types)
        {
            for(int i = nodes.Count - 1; i >= 0; i--)
            {
                foreach(FilterExpressionNodeType type in types)
                {
                    if(nodes[i].Type == type)
                    {
                        return nodes[i];
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// From the tail backwards, removes each parent node whose Right is set, skips parents
        /// still missing a Right, and stops at the first group or non-parent node.
        /// </summary>
        static void RemoveCompletedNodes(List<FilterExpressionNode> nodes)
        {
            for(int i = nodes.Count - 1; i >= 0; i--)
            {
                FilterExpressionNode item = nodes[i];

                if(item.IsGroup || !item.IsParent)
                {
                    return;
                }
                else if(item.Right != null)
                {
                    nodes.RemoveAt(i);
                }
            }
        }
        #endregion
    }
}
